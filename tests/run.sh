#!/bin/bash
# Starts the site with start.sh, requests RequestPayu.aspx through nginx and checks the page, PGWB and the PG log.
cd "$(dirname "$0")/.."
config=src/OdinWebCommon/web.config
site=http://127.0.0.1:8080/PaymentGateway
passed=0 failed=0
trap 'nginx -p "$PWD" -c nginx.conf -s stop 2> /dev/null; pkill -f fastcgi-mono-server4' EXIT
bash start.sh || { echo "0 passed, 1 failed"; exit 1; }

request() { # bank id, name: requests the page with a new txnid
    txn=T$(date +%s%N)
    qs="$1|100.00|$txn|https://pay.example/_payment|https://shop.example/back|a@b.c|9999999999|$2|KEY|HDFB|x@upi|bene|F12|Book|14|15|F16|HASH"
    status=$(curl -s -o Logs/page.html -w '%{http_code} %{redirect_url}' -G --data-urlencode "QS=$qs" $site/RequestPayu.aspx)
}
has() { grep -qF -- "$1" Logs/page.html; }
rows() { mariadb -N PGWB -e "SELECT CONCAT_WS('|', TxnId, RequestQuery, QsField16, BankId, QsField12) FROM PGFundTransferRequest $1"; }
logged() { grep -qF -- "$1" src/OdinWebCommon/Logs/PG_$(date +%Y%m%d).log; }

test_net_banking() {
    request PAYU "Ravi Kumar"
    [ "$status" = "200 " ] && has 'id="hidCallFormPost" type="hidden" value="1"' &&
    has "{\"key\":\"KEY\",\"txnid\":\"$txn\",\"productinfo\":\"Book\",\"amount\":\"100.00\"" &&
    has '"firstname":"Ravi","lastname":"Kumar","pg":"TESTPG","bankcode":"TESTPGNB","surl"' &&
    has '"hash":"HASH"}' && has 'form.action = "https://pay.example/_payment"' &&
    [ "$(rows "WHERE TxnId = '$txn'")" = "$txn|$qs|F16|PAYU|F12" ] && logged "Request Query: $qs"
}

test_upi() {
    request HDFC Ravi
    has '"firstname":"Ravi","lastname":"Ravi","pg":"UPI","bankcode":"UPI","vpa":"x@upi","surl"'
}

test_bad_qs() {
    before=$(rows)
    status=$(curl -s -o /dev/null -w '%{http_code} %{redirect_url}' "$site/RequestPayu.aspx?QS=PAYU%7C1%7CT1")
    [ "$status" = "302 $site/Error.aspx" ] && [ "$(rows)" = "$before" ] && logged "IndexOutOfRangeException" &&
    [ "$(curl -s -o /dev/null -w '%{http_code}' $site/Error.aspx)" = 200 ]
}

test_uat_off() {
    sed -i.bak 's/"ON"/"OFF"/; s/value="UPI"/value="UPIPAYU"/' $config
    for i in $(seq 20); do request PAYU Ravi; has '"pg":"NB","bankcode":"HDFB"' && break; sleep 1; done
    has '"pg":"NB","bankcode":"HDFB"' && request HDFC Ravi && has '"pg":"UPI","bankcode":"UPIPAYU"'
    result=$?
    mv $config.bak $config
    return $result
}

for test in test_net_banking test_upi test_bad_qs test_uat_off; do
    if $test; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $test"; fi
done
echo "$passed passed, $failed failed"
[ $failed = 0 ]
