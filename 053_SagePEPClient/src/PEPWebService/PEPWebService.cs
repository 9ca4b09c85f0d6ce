#pragma warning disable 1573, 1591
namespace Sage.PEP.Client.PEPWebService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://na.pep.services.sage.com/")]
    public enum UploadResponse {
        
        /// <remarks/>
        UPLOAD_OK,
        
        /// <remarks/>
        UPLOAD_INVALID_FORMAT,
        
        /// <remarks/>
        UPLOAD_INVALID_APP,
        
        /// <remarks/>
        UPLOAD_DATABASE_ERROR,
        
        /// <remarks/>
        UPLOAD_STOP_APP,
        
        /// <remarks/>
        UPLOAD_GLOBAL_SHUTDOWN,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCurrentTimeCompletedEventHandler(object sender, GetCurrentTimeCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void TestConnectionCompletedEventHandler(object sender, TestConnectionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void UploadDataCompletedEventHandler(object sender, UploadDataCompletedEventArgs e);
}
#pragma warning restore 1573, 1591
