/*
 * Turns a pipe-delimited "QS" query-string value into the parameter set for a PayU net-banking or
 * UPI payment request. On first load, Page_Load splits the decoded string and copies fields by
 * position into dctParam, serializes it to JSON in the public strformData, and keeps the target
 * address in strRequestUrl. It then records the request through a stored procedure and sets
 * hidCallFormPost to "1". Any exception leaves the flag at "0", logs the error and redirects to
 * Error.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FT.PG;
using FT.GenericBL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;

public class PaymentGateway_RequestPayu : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Holds "1" only when every step of Page_Load succeeded on a first load, and "0" in every
    /// other case.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidCallFormPost;
    protected System.Web.UI.HtmlControls.HtmlForm frmRequest;
    private string[] strRequestArray;

    string strQuery = string.Empty;
    string strBankId = string.Empty;
    public string strRequestUrl = "";
    public string strformData = "";
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each key is added exactly once on every branch.
    /// </summary>
    Dictionary<string, string> dctParam = new Dictionary<string, string>();
    Database dbPGWB = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    #region PageEvents
    protected void Page_Load(object sender, EventArgs e)
    {
        //hack to hide form at client level
        hidCallFormPost.Value = "0";
        try
        {
            if (!Page.IsPostBack)
            {
                //*------------Merchant sends One string(QS) to PG Switch encoded by UrlEncode() method :--------------*//

                //*------------PG Switch gets One string(QS) to decode by UrlDecode() method :--------------*//
                strQuery = HttpUtility.UrlDecode(Convert.ToString(Request.QueryString["QS"]));
                LogWriter.WriteLog("RequestPaytm.aspx", "Page_Load", "Request Query: " + strQuery + " ", "PG");

                // Fields are read by position up to index 17, so a string with fewer than 18
                // segments throws here or below and ends in the catch block.
                strRequestArray = strQuery.Split('|'); //values seperated by '|'
                strBankId = Convert.ToString(strRequestArray[0]);
                strRequestUrl = Convert.ToString(strRequestArray[3]);
                
                dctParam.Add("key", Convert.ToString(strRequestArray[8]));
                dctParam.Add("txnid", Convert.ToString(strRequestArray[2]));
                dctParam.Add("productinfo", Convert.ToString(strRequestArray[13]));
                dctParam.Add("amount", Convert.ToString(strRequestArray[1]));
                dctParam.Add("email", Convert.ToString(strRequestArray[5]));
                // "Asha Rao" gives firstname "Asha" and lastname "Rao". "Asha K Rao" gives
                // lastname "K", because only the second token is used. "Asha" puts "Asha" in both
                // fields.
                if (Convert.ToString(strRequestArray[7]).Contains(" "))
                {
                    dctParam.Add("firstname", Convert.ToString(strRequestArray[7]).Split(' ')[0]);
                    dctParam.Add("lastname", Convert.ToString(strRequestArray[7]).Split(' ')[1]);
                }
                else
                {
                    dctParam.Add("firstname", Convert.ToString(strRequestArray[7]));
                    dctParam.Add("lastname", Convert.ToString(strRequestArray[7]));
                }
                
                // Bank id "PAYU" selects net banking, and any other value selects UPI.
                if (strBankId == "PAYU")
                {
                    // With UAT "ON", fixed test codes are sent and index 9 is ignored.
                    if (PGConfigManager.PG_UAT == "ON")
                    {
                        dctParam.Add("pg", "TESTPG");
                        dctParam.Add("bankcode", "TESTPGNB");
                    }
                    else
                    {
                        dctParam.Add("pg", "NB");
                        dctParam.Add("bankcode", Convert.ToString(strRequestArray[9]));
                    }
                }
                else
                {
                    dctParam.Add("pg", "UPI");
                    if (PGConfigManager.PG_UAT == "ON")
                    {
                        dctParam.Add("bankcode", "UPI");
                    }
                    else
                    {
                        dctParam.Add("bankcode", PGConfigManager.PG_UPIPAYU_BANKCODE);
                    }
                    // The UPI address comes from index 10 and is sent only on this branch.
                    dctParam.Add("vpa", Convert.ToString(strRequestArray[10]));
                }

                // Success and failure both return to the URL at index 4.
                dctParam.Add("surl", Convert.ToString(strRequestArray[4]));
                dctParam.Add("furl", Convert.ToString(strRequestArray[4]));
                dctParam.Add("phone", Convert.ToString(strRequestArray[6]));
                dctParam.Add("beneficiarydetail", Convert.ToString(strRequestArray[11]));
                dctParam.Add("api_version", "6");
                // The hash is forwarded as supplied. It is not computed or checked here.
                dctParam.Add("hash", Convert.ToString(strRequestArray[17]));

                strformData = JsonConvert.SerializeObject(dctParam);
                LogWriter.WriteLog("RequestPaytm.aspx", "Page_Load", "Form data to be posted to Payu server: " + strformData + " ", "PG");

                // Called with the transaction id (index 2), the whole decoded query, index 16, the
                // bank id and index 12.
                dbPGWB.ExecuteNonQuery("stp_PGInsertFundTransferRequest", Convert.ToString(strRequestArray[2]), strQuery, Convert.ToString(strRequestArray[16]), strBankId, Convert.ToString(strRequestArray[12]));

                // Reached only after the insert has returned without an exception.
                hidCallFormPost.Value = "1";
            }
        }
        catch(Exception ex)
        {
            hidCallFormPost.Value = "0";
            LogWriter.WriteLog("RequestPayu.aspx", "Page_Load", ex.ToString(), "PG");
            // Passing false redirects without ending the response at this point.
            Response.Redirect("Error.aspx", false);
        }
    }
    #endregion
}
