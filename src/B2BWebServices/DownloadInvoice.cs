#pragma warning disable 1591

namespace B2BWebServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DownloadInvoiceSoap", Namespace="http://www.yellowworld.ch")]
    public class DownloadInvoice : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback GetInvoiceListWithIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOpenListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInvoiceByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInvoicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPDFOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArchiveListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInvoicesArchiveOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPDFArchiveOperationCompleted;
        
        /// <remarks/>
        public DownloadInvoice() {
            this.Url = "https://ebill-ki.postfinance.ch/B2BWebservices/DownloadInvoice.asmx";
        }
        
        /// <remarks/>
        public event GetInvoiceListWithIDsCompletedEventHandler GetInvoiceListWithIDsCompleted;
        
        /// <remarks/>
        public event GetOpenListCompletedEventHandler GetOpenListCompleted;
        
        /// <remarks/>
        public event GetInvoiceByIDCompletedEventHandler GetInvoiceByIDCompleted;
        
        /// <remarks/>
        public event GetInvoicesCompletedEventHandler GetInvoicesCompleted;
        
        /// <remarks/>
        public event GetPDFCompletedEventHandler GetPDFCompleted;
        
        /// <remarks/>
        public event GetArchiveListCompletedEventHandler GetArchiveListCompleted;
        
        /// <remarks/>
        public event GetInvoicesArchiveCompletedEventHandler GetInvoicesArchiveCompleted;
        
        /// <remarks/>
        public event GetPDFArchiveCompletedEventHandler GetPDFArchiveCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoiceListWithIDs", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public InvoiceReportWithID[] GetInvoiceListWithIDs(string eBillAccountID, bool ArchiveData) {
            object[] results = this.Invoke("GetInvoiceListWithIDs", new object[] {
                        eBillAccountID,
                        ArchiveData});
            return ((InvoiceReportWithID[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoiceListWithIDs(string eBillAccountID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInvoiceListWithIDs", new object[] {
                        eBillAccountID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public InvoiceReportWithID[] EndGetInvoiceListWithIDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InvoiceReportWithID[])(results[0]));
        }
        
        /// <remarks/>
        public void GetInvoiceListWithIDsAsync(string eBillAccountID, bool ArchiveData) {
            this.GetInvoiceListWithIDsAsync(eBillAccountID, ArchiveData, null);
        }
        
        /// <remarks/>
        public void GetInvoiceListWithIDsAsync(string eBillAccountID, bool ArchiveData, object userState) {
            if ((this.GetInvoiceListWithIDsOperationCompleted == null)) {
                this.GetInvoiceListWithIDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInvoiceListWithIDsOperationCompleted);
            }
            this.InvokeAsync("GetInvoiceListWithIDs", new object[] {
                        eBillAccountID,
                        ArchiveData}, this.GetInvoiceListWithIDsOperationCompleted, userState);
        }
        
        private void OnGetInvoiceListWithIDsOperationCompleted(object arg) {
            if ((this.GetInvoiceListWithIDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInvoiceListWithIDsCompleted(this, new GetInvoiceListWithIDsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetOpenList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Report[] GetOpenList(string eBillAccountID) {
            object[] results = this.Invoke("GetOpenList", new object[] {
                        eBillAccountID});
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetOpenList(string eBillAccountID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetOpenList", new object[] {
                        eBillAccountID}, callback, asyncState);
        }
        
        /// <remarks/>
        public Report[] EndGetOpenList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public void GetOpenListAsync(string eBillAccountID) {
            this.GetOpenListAsync(eBillAccountID, null);
        }
        
        /// <remarks/>
        public void GetOpenListAsync(string eBillAccountID, object userState) {
            if ((this.GetOpenListOperationCompleted == null)) {
                this.GetOpenListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOpenListOperationCompleted);
            }
            this.InvokeAsync("GetOpenList", new object[] {
                        eBillAccountID}, this.GetOpenListOperationCompleted, userState);
        }
        
        private void OnGetOpenListOperationCompleted(object arg) {
            if ((this.GetOpenListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOpenListCompleted(this, new GetOpenListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoiceByID", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DownloadFile GetInvoiceByID(string eBillAccountID, string BillerID, string TransactionID, string FileType) {
            object[] results = this.Invoke("GetInvoiceByID", new object[] {
                        eBillAccountID,
                        BillerID,
                        TransactionID,
                        FileType});
            return ((DownloadFile)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoiceByID(string eBillAccountID, string BillerID, string TransactionID, string FileType, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInvoiceByID", new object[] {
                        eBillAccountID,
                        BillerID,
                        TransactionID,
                        FileType}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile EndGetInvoiceByID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile)(results[0]));
        }
        
        /// <remarks/>
        public void GetInvoiceByIDAsync(string eBillAccountID, string BillerID, string TransactionID, string FileType) {
            this.GetInvoiceByIDAsync(eBillAccountID, BillerID, TransactionID, FileType, null);
        }
        
        /// <remarks/>
        public void GetInvoiceByIDAsync(string eBillAccountID, string BillerID, string TransactionID, string FileType, object userState) {
            if ((this.GetInvoiceByIDOperationCompleted == null)) {
                this.GetInvoiceByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInvoiceByIDOperationCompleted);
            }
            this.InvokeAsync("GetInvoiceByID", new object[] {
                        eBillAccountID,
                        BillerID,
                        TransactionID,
                        FileType}, this.GetInvoiceByIDOperationCompleted, userState);
        }
        
        private void OnGetInvoiceByIDOperationCompleted(object arg) {
            if ((this.GetInvoiceByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInvoiceByIDCompleted(this, new GetInvoiceByIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoices", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetInvoices(string eBillAccountID, System.DateTime DeliveryDate) {
            object[] results = this.Invoke("GetInvoices", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoices(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInvoices", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetInvoices(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public void GetInvoicesAsync(string eBillAccountID, System.DateTime DeliveryDate) {
            this.GetInvoicesAsync(eBillAccountID, DeliveryDate, null);
        }
        
        /// <remarks/>
        public void GetInvoicesAsync(string eBillAccountID, System.DateTime DeliveryDate, object userState) {
            if ((this.GetInvoicesOperationCompleted == null)) {
                this.GetInvoicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInvoicesOperationCompleted);
            }
            this.InvokeAsync("GetInvoices", new object[] {
                        eBillAccountID,
                        DeliveryDate}, this.GetInvoicesOperationCompleted, userState);
        }
        
        private void OnGetInvoicesOperationCompleted(object arg) {
            if ((this.GetInvoicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInvoicesCompleted(this, new GetInvoicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetPDF", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetPDF(string eBillAccountID, System.DateTime DeliveryDate) {
            object[] results = this.Invoke("GetPDF", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPDF(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPDF", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetPDF(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPDFAsync(string eBillAccountID, System.DateTime DeliveryDate) {
            this.GetPDFAsync(eBillAccountID, DeliveryDate, null);
        }
        
        /// <remarks/>
        public void GetPDFAsync(string eBillAccountID, System.DateTime DeliveryDate, object userState) {
            if ((this.GetPDFOperationCompleted == null)) {
                this.GetPDFOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPDFOperationCompleted);
            }
            this.InvokeAsync("GetPDF", new object[] {
                        eBillAccountID,
                        DeliveryDate}, this.GetPDFOperationCompleted, userState);
        }
        
        private void OnGetPDFOperationCompleted(object arg) {
            if ((this.GetPDFCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPDFCompleted(this, new GetPDFCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetArchiveList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Report[] GetArchiveList(string eBillAccountID) {
            object[] results = this.Invoke("GetArchiveList", new object[] {
                        eBillAccountID});
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetArchiveList(string eBillAccountID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetArchiveList", new object[] {
                        eBillAccountID}, callback, asyncState);
        }
        
        /// <remarks/>
        public Report[] EndGetArchiveList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public void GetArchiveListAsync(string eBillAccountID) {
            this.GetArchiveListAsync(eBillAccountID, null);
        }
        
        /// <remarks/>
        public void GetArchiveListAsync(string eBillAccountID, object userState) {
            if ((this.GetArchiveListOperationCompleted == null)) {
                this.GetArchiveListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArchiveListOperationCompleted);
            }
            this.InvokeAsync("GetArchiveList", new object[] {
                        eBillAccountID}, this.GetArchiveListOperationCompleted, userState);
        }
        
        private void OnGetArchiveListOperationCompleted(object arg) {
            if ((this.GetArchiveListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArchiveListCompleted(this, new GetArchiveListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoicesArchive", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetInvoicesArchive(string eBillAccountID, System.DateTime DeliveryDate) {
            object[] results = this.Invoke("GetInvoicesArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoicesArchive(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInvoicesArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetInvoicesArchive(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public void GetInvoicesArchiveAsync(string eBillAccountID, System.DateTime DeliveryDate) {
            this.GetInvoicesArchiveAsync(eBillAccountID, DeliveryDate, null);
        }
        
        /// <remarks/>
        public void GetInvoicesArchiveAsync(string eBillAccountID, System.DateTime DeliveryDate, object userState) {
            if ((this.GetInvoicesArchiveOperationCompleted == null)) {
                this.GetInvoicesArchiveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInvoicesArchiveOperationCompleted);
            }
            this.InvokeAsync("GetInvoicesArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate}, this.GetInvoicesArchiveOperationCompleted, userState);
        }
        
        private void OnGetInvoicesArchiveOperationCompleted(object arg) {
            if ((this.GetInvoicesArchiveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetInvoicesArchiveCompleted(this, new GetInvoicesArchiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetPDFArchive", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetPDFArchive(string eBillAccountID, System.DateTime DeliveryDate) {
            object[] results = this.Invoke("GetPDFArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPDFArchive(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPDFArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetPDFArchive(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPDFArchiveAsync(string eBillAccountID, System.DateTime DeliveryDate) {
            this.GetPDFArchiveAsync(eBillAccountID, DeliveryDate, null);
        }
        
        /// <remarks/>
        public void GetPDFArchiveAsync(string eBillAccountID, System.DateTime DeliveryDate, object userState) {
            if ((this.GetPDFArchiveOperationCompleted == null)) {
                this.GetPDFArchiveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPDFArchiveOperationCompleted);
            }
            this.InvokeAsync("GetPDFArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate}, this.GetPDFArchiveOperationCompleted, userState);
        }
        
        private void OnGetPDFArchiveOperationCompleted(object arg) {
            if ((this.GetPDFArchiveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs e = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPDFArchiveCompleted(this, new GetPDFArchiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class InvoiceReportWithID {
        
        private string billerIDField;
        
        private string transactionIDField;
        
        private System.DateTime deliveryDateField;
        
        private string fileTypeField;
        
        /// <remarks/>
        public string BillerID {
            get {
                return this.billerIDField;
            }
            set {
                this.billerIDField = value;
            }
        }
        
        /// <remarks/>
        public string TransactionID {
            get {
                return this.transactionIDField;
            }
            set {
                this.transactionIDField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DeliveryDate {
            get {
                return this.deliveryDateField;
            }
            set {
                this.deliveryDateField = value;
            }
        }
        
        /// <remarks/>
        public string FileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class DownloadFile {
        
        private byte[] dataField;
        
        private string filenameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        public string Filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class Report {
        
        /// <remarks/>
        public System.DateTime DeliveryDate;
        
        /// <remarks/>
        public string FileType;
        
        /// <remarks/>
        public int Count;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetInvoiceListWithIDsCompletedEventHandler(object sender, GetInvoiceListWithIDsCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetInvoiceListWithIDsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetInvoiceListWithIDsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public InvoiceReportWithID[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InvoiceReportWithID[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetOpenListCompletedEventHandler(object sender, GetOpenListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetOpenListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetOpenListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Report[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Report[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetInvoiceByIDCompletedEventHandler(object sender, GetInvoiceByIDCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetInvoiceByIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetInvoiceByIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DownloadFile Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DownloadFile)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetInvoicesCompletedEventHandler(object sender, GetInvoicesCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetInvoicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetInvoicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DownloadFile[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DownloadFile[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetPDFCompletedEventHandler(object sender, GetPDFCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPDFCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPDFCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DownloadFile[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DownloadFile[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetArchiveListCompletedEventHandler(object sender, GetArchiveListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetArchiveListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetArchiveListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public Report[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Report[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetInvoicesArchiveCompletedEventHandler(object sender, GetInvoicesArchiveCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetInvoicesArchiveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetInvoicesArchiveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DownloadFile[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DownloadFile[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetPDFArchiveCompletedEventHandler(object sender, GetPDFArchiveCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPDFArchiveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPDFArchiveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DownloadFile[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DownloadFile[])(this.results[0]));
            }
        }
    }
}
