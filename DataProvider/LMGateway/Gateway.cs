namespace DataProvider.LMGateway {
using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="GatewaySoap", Namespace="http://203.0.113.10/")]
public class Gateway : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback GetServerDateOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetServerTimeOperationCompleted;
    
    private System.Threading.SendOrPostCallback CheckOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetBentOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;
    
    public Gateway() {
        this.Url = global::DataProvider.Properties.Settings.Default.DataProvider_LMGateway_Gateway;
        if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
            this.UseDefaultCredentials = true;
            this.useDefaultCredentialsSetExplicitly = false;
        }
        else {
            this.useDefaultCredentialsSetExplicitly = true;
        }
    }
    
    public new string Url {
        get {
            return base.Url;
        }
        set {
            if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                        && (this.useDefaultCredentialsSetExplicitly == false)) 
                        && (this.IsLocalFileSystemWebService(value) == false))) {
                base.UseDefaultCredentials = false;
            }
            base.Url = value;
        }
    }
    
    public new bool UseDefaultCredentials {
        get {
            return base.UseDefaultCredentials;
        }
        set {
            base.UseDefaultCredentials = value;
            this.useDefaultCredentialsSetExplicitly = true;
        }
    }
    
    public event GetServerDateCompletedEventHandler GetServerDateCompleted;
    
    public event GetServerTimeCompletedEventHandler GetServerTimeCompleted;
    
    public event CheckCompletedEventHandler CheckCompleted;
    
    public event GetBentCompletedEventHandler GetBentCompleted;
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/GetServerDate", RequestNamespace="http://203.0.113.10/", ResponseNamespace="http://203.0.113.10/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetServerDate() {
        object[] results = this.Invoke("GetServerDate", new object[0]);
        return ((string)(results[0]));
    }
    
    public void GetServerDateAsync() {
        this.GetServerDateAsync(null);
    }
    
    public void GetServerDateAsync(object userState) {
        if ((this.GetServerDateOperationCompleted == null)) {
            this.GetServerDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerDateOperationCompleted);
        }
        this.InvokeAsync("GetServerDate", new object[0], this.GetServerDateOperationCompleted, userState);
    }
    
    private void OnGetServerDateOperationCompleted(object arg) {
        if ((this.GetServerDateCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetServerDateCompleted(this, new GetServerDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/GetServerTime", RequestNamespace="http://203.0.113.10/", ResponseNamespace="http://203.0.113.10/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetServerTime() {
        object[] results = this.Invoke("GetServerTime", new object[0]);
        return ((string)(results[0]));
    }
    
    public void GetServerTimeAsync() {
        this.GetServerTimeAsync(null);
    }
    
    public void GetServerTimeAsync(object userState) {
        if ((this.GetServerTimeOperationCompleted == null)) {
            this.GetServerTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerTimeOperationCompleted);
        }
        this.InvokeAsync("GetServerTime", new object[0], this.GetServerTimeOperationCompleted, userState);
    }
    
    private void OnGetServerTimeOperationCompleted(object arg) {
        if ((this.GetServerTimeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetServerTimeCompleted(this, new GetServerTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/Check", RequestNamespace="http://203.0.113.10/", ResponseNamespace="http://203.0.113.10/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool Check(string strJobName) {
        object[] results = this.Invoke("Check", new object[] {
                    strJobName});
        return ((bool)(results[0]));
    }
    
    public void CheckAsync(string strJobName) {
        this.CheckAsync(strJobName, null);
    }
    
    public void CheckAsync(string strJobName, object userState) {
        if ((this.CheckOperationCompleted == null)) {
            this.CheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckOperationCompleted);
        }
        this.InvokeAsync("Check", new object[] {
                    strJobName}, this.CheckOperationCompleted, userState);
    }
    
    private void OnCheckOperationCompleted(object arg) {
        if ((this.CheckCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.CheckCompleted(this, new CheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://203.0.113.10/GetBent", RequestNamespace="http://203.0.113.10/", ResponseNamespace="http://203.0.113.10/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetBent() {
        object[] results = this.Invoke("GetBent", new object[0]);
        return ((string)(results[0]));
    }
    
    public void GetBentAsync() {
        this.GetBentAsync(null);
    }
    
    public void GetBentAsync(object userState) {
        if ((this.GetBentOperationCompleted == null)) {
            this.GetBentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBentOperationCompleted);
        }
        this.InvokeAsync("GetBent", new object[0], this.GetBentOperationCompleted, userState);
    }
    
    private void OnGetBentOperationCompleted(object arg) {
        if ((this.GetBentCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetBentCompleted(this, new GetBentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
    
    private bool IsLocalFileSystemWebService(string url) {
        if (((url == null) 
                    || (url == string.Empty))) {
            return false;
        }
        System.Uri wsUri = new System.Uri(url);
        if (((wsUri.Port >= 1024) 
                    && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
            return true;
        }
        return false;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
public delegate void GetServerDateCompletedEventHandler(object sender, GetServerDateCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetServerDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetServerDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
public delegate void GetServerTimeCompletedEventHandler(object sender, GetServerTimeCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetServerTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetServerTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
public delegate void CheckCompletedEventHandler(object sender, CheckCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class CheckCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal CheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public bool Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((bool)(this.results[0]));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
public delegate void GetBentCompletedEventHandler(object sender, GetBentCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetBentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal GetBentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}
}
