<%@ Page Language="C#" Src="RequestPayu.aspx.cs" Inherits="PaymentGateway_RequestPayu" %>
<html>
<body>
  <form id="frmRequest" runat="server">
    <input type="hidden" id="hidCallFormPost" runat="server" />
  </form>
  <script type="text/javascript">
    if (document.getElementById("hidCallFormPost").value == "1") {
      var formData = <%= strformData %>;
      var form = document.createElement("form");
      for (var name in formData) {
        var field = document.createElement("input");
        field.type = "hidden";
        field.name = name;
        field.value = formData[name];
        form.appendChild(field);
      }
      form.action = "<%= strRequestUrl %>";
      form.method = "post";
      document.body.appendChild(form);
      form.submit();
    }
  </script>
</body>
</html>
