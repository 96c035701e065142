<%@ Page Language="C#" %>
<html>
<body>
    <p>Your payment request could not be processed.</p>
</body>
</html>
