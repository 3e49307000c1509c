using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="samClient2Binding", Namespace="http://sam.idm.example/samClient2/")]
public class samClient2 : Microsoft.Web.Services3.WebServicesClientProtocol {
    
    private System.Threading.SendOrPostCallback InitiateSessionOperationCompleted;
    
    public samClient2() {
        this.Url = global::BELVOLIA.Properties.Settings.Default.netzmanager2_samClient2;
    }

    public event InitiateSessionCompletedEventHandler InitiateSessionCompleted;
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sam.idm.example/samClient2/InitiateSession", RequestNamespace="http://sam.idm.example/samClient2/", ResponseNamespace="http://sam.idm.example/samClient2/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("timeout", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.DateTime InitiateSession([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string clientid, [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string applicationurl, [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string singlesignonurl) {
        object[] results = this.Invoke("InitiateSession", new object[] {
                    clientid,
                    applicationurl});
        singlesignonurl = ((string)(results[1]));
        return ((System.DateTime)(results[0]));
    }
    
    public System.IAsyncResult BeginInitiateSession(string clientid, string applicationurl, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("InitiateSession", new object[] {
                    clientid,
                    applicationurl}, callback, asyncState);
    }
    
    public System.DateTime EndInitiateSession(System.IAsyncResult asyncResult, out string singlesignonurl) {
        object[] results = this.EndInvoke(asyncResult);
        singlesignonurl = ((string)(results[1]));
        return ((System.DateTime)(results[0]));
    }
    
    public void InitiateSessionAsync(string clientid, string applicationurl) {
        this.InitiateSessionAsync(clientid, applicationurl, null);
    }
    
    public void InitiateSessionAsync(string clientid, string applicationurl, object userState) {
        if ((this.InitiateSessionOperationCompleted == null)) {
            this.InitiateSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInitiateSessionOperationCompleted);
        }
        this.InvokeAsync("InitiateSession", new object[] {
                    clientid,
                    applicationurl}, this.InitiateSessionOperationCompleted, userState);
    }
    
    private void OnInitiateSessionOperationCompleted(object arg) {
        if ((this.InitiateSessionCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.InitiateSessionCompleted(this, new InitiateSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void InitiateSessionCompletedEventHandler(object sender, InitiateSessionCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class InitiateSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal InitiateSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public System.DateTime Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((System.DateTime)(this.results[0]));
        }
    }
    
    public string singlesignonurl {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[1]));
        }
    }
}
