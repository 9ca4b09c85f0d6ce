/*
 * Classes that XmlSerializer can map to and from XML rooted at a Response_v1 element holding one
 * AccountQueryResponse. That element carries a Response status block, a Merchant ID and key, a
 * list of service names and an Active flag. Each property only wraps a private backing field,
 * while the attributes fix the element names and make the debugger step over the accessors.
 * Response_Services has no members.
 */
using System.Xml.Serialization;

namespace NorveTor.SpsWrapper.AccountQuery
{
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class Response_v1 {
    
    private Response_AccountQueryResponse accountQueryResponseField;

    /// <summary>
    /// The element name is given explicitly, so renaming the property does not change the XML.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("AccountQueryResponse")]
    public Response_AccountQueryResponse AccountQueryResponse {
        get {
            return this.accountQueryResponseField;
        }
        set {
            this.accountQueryResponseField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class Response_Response {

    private string responseIndicatorField;

    private string responseCodeField;

    private string responseMessageField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public string ResponseIndicator {
        get {
            return this.responseIndicatorField;
        }
        set {
            this.responseIndicatorField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string ResponseCode {
        get {
            return this.responseCodeField;
        }
        set {
            this.responseCodeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string ResponseMessage {
        get {
            return this.responseMessageField;
        }
        set {
            this.responseMessageField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class Response_AccountQueryResponse {
    
    private Response_Response responseField;
    
    private Response_Merchant merchantField;
    
    private string[] servicesField;
    
    private bool activeField;
    
    [System.Xml.Serialization.XmlElementAttribute()]
    public Response_Response Response {
        get {
            return this.responseField;
        }
        set {
            this.responseField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute()]
    public Response_Merchant Merchant {
        get {
            return this.merchantField;
        }
        set {
            this.merchantField = value;
        }
    }
    
    /// <summary>
    /// Without an attribute, the array maps to a Services element wrapping one string element per
    /// entry.
    /// </summary>
    public string[] Services {
        get {
            return this.servicesField;
        }
        set {
            this.servicesField = value;
        }
    }
    
    /// <summary>
    /// Read as an XML boolean, so true, false, 1 and 0 are accepted.
    /// </summary>
    public bool Active {
        get {
            return this.activeField;
        }
        set {
            this.activeField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class Response_Merchant {
    
    private string merchantIDField;

    private string merchantKeyField;
    
    [System.Xml.Serialization.XmlElementAttribute()]
    public string MerchantID {
        get {
            return this.merchantIDField;
        }
        set {
            this.merchantIDField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute()]
    public string MerchantKey {
        get {
            return this.merchantKeyField;
        }
        set {
            this.merchantKeyField = value;
        }
    }
}

[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class Response_Services {
}
}
