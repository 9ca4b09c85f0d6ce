// Stand-in for SpsModuleSdkCL, the payment gateway's client SDK; the SDK and its gateway are not
// served here. Only what NorveTor.SpsWrapper calls. The client reads the request XML it is given
// and answers the way the gateway answers a declined card: the call itself succeeds (status 0)
// and the reply says declined ("D"), echoing the request's transaction ID and amount. Account
// queries get a declined, inactive account. Nothing is sent anywhere.
using System;
using System.Xml;

namespace SpsModuleSdkCL
{
    public class ModuleClient
    {
        public const string DeclinedIndicator = "D";
        public const string DeclinedCode = "DECLINED";
        public const string DeclinedMessage = "Declined";

        public object GetResponse(string xmlRequest)
        {
            XmlDocument request = new XmlDocument();
            try
            {
                request.LoadXml(xmlRequest.TrimStart('\uFEFF'));
            }
            catch (XmlException ex)
            {
                return new ModuleResponse(1, "Invalid request: " + ex.Message, string.Empty);
            }

            string response;
            if (request.SelectSingleNode("//AccountQuery") != null)
                response = "<Response_v1><AccountQueryResponse>" + DeclinedResponse() + "<Active>false</Active></AccountQueryResponse></Response_v1>";
            else if (request.SelectSingleNode("//TransactionStatusQueries") != null)
                response = "<Response_v1><TransactionStatusQueryResponses><TransactionStatusQueryResponseType>" + DeclinedResponse()
                    + TransactionResponse(request)
                    + "<TransactionSettlementStatus><SettlementType>0</SettlementType><SettlementDate></SettlementDate><BatchReference></BatchReference></TransactionSettlementStatus>"
                    + "</TransactionStatusQueryResponseType></TransactionStatusQueryResponses></Response_v1>";
            else if (request.SelectSingleNode("//Payments") != null || request.SelectSingleNode("//VaultOperation") != null)
                response = "<Response_v1><PaymentResponses><PaymentResponseType>" + DeclinedResponse() + TransactionResponse(request)
                    + "</PaymentResponseType></PaymentResponses></Response_v1>";
            else
                return new ModuleResponse(1, "Unknown request type " + request.DocumentElement.Name, string.Empty);

            return new ModuleResponse(0, "Success", response);
        }

        public string GetUniqueID()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        private static string DeclinedResponse()
        {
            return "<Response><ResponseIndicator>" + DeclinedIndicator + "</ResponseIndicator><ResponseCode>" + DeclinedCode
                + "</ResponseCode><ResponseMessage>" + DeclinedMessage + "</ResponseMessage></Response>";
        }

        private static string TransactionResponse(XmlDocument request)
        {
            return "<TransactionResponse><AuthCode></AuthCode><TransactionID>" + Echo(request, "TransactionID")
                + "</TransactionID><Amount>" + Echo(request, "Amount") + "</Amount><TransactionDate>"
                + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</TransactionDate></TransactionResponse>";
        }

        private static string Echo(XmlDocument request, string name)
        {
            XmlNode node = request.SelectSingleNode("//" + name);
            return node == null ? string.Empty : System.Security.SecurityElement.Escape(node.InnerText);
        }
    }

    public class ModuleResponse
    {
        private readonly int statusCode;
        private readonly string statusDescription;
        private readonly string responseText;

        public ModuleResponse(int statusCode, string statusDescription, string responseText)
        {
            this.statusCode = statusCode;
            this.statusDescription = statusDescription;
            this.responseText = responseText ?? string.Empty;
        }

        public int GetStatusCode() { return statusCode; }
        public string GetStatusDescription() { return statusDescription; }
        public int GetResponseLength() { return responseText.Length; }
        public string GetResponseText() { return responseText; }
    }
}
