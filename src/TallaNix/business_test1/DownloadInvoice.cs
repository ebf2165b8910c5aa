/*
 * Fetches invoice data for one account from a SOAP service: lists of open and archived entries,
 * and the invoice and PDF files for a delivery date. DownloadInvoice exposes six operations, each
 * as a blocking call and as a Begin/End pair. Every call sends the account ID, the four fetch
 * calls add a DeliveryDate, and each result is an array cast from slot 0 of the response.
 * DownloadFile, defined at the end of the file, pairs a file name with raw bytes that travel as
 * base64 text.
 */
namespace TallaNix.business_test1 {
    using B2BWebServices;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DownloadInvoiceSoap", Namespace="http://www.yellowworld.ch")]
    public class DownloadInvoice : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public DownloadInvoice() {
            // Every instance starts at this fixed endpoint; reassign Url after construction to use
            // another host.
            this.Url = "https://business-test.yellowworld.ch:9443/B2BWebServices/downloadinvoice.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetOpenList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Report[] GetOpenList(string eBillAccountID) {
            // A single-element argument array; in the wrapped style the child element is named
            // eBillAccountID after the parameter, so renaming the parameter changes the request.
            object[] results = this.Invoke("GetOpenList", new object[] {
                        eBillAccountID});
            // The cast throws an InvalidCastException if the deserialized value is not a Report
            // array.
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetOpenList(string eBillAccountID, System.AsyncCallback callback, object asyncState) {
            // The string must equal the synchronous method's name, because the base class looks up
            // the SOAP settings by it.
            return this.BeginInvoke("GetOpenList", new object[] {
                        eBillAccountID}, callback, asyncState);
        }
        
        /// <remarks/>
        public Report[] EndGetOpenList(System.IAsyncResult asyncResult) {
            // Blocks until the call begun by BeginGetOpenList completes, and rethrows any fault
            // from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetArchiveList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Report[] GetArchiveList(string eBillAccountID) {
            // Same argument as GetOpenList; only the operation name sent differs.
            object[] results = this.Invoke("GetArchiveList", new object[] {
                        eBillAccountID});
            // Returns a Report array, the same type as GetOpenList.
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetArchiveList(string eBillAccountID, System.AsyncCallback callback, object asyncState) {
            // The async form of GetArchiveList; keep the IAsyncResult for EndGetArchiveList.
            return this.BeginInvoke("GetArchiveList", new object[] {
                        eBillAccountID}, callback, asyncState);
        }
        
        /// <remarks/>
        public Report[] EndGetArchiveList(System.IAsyncResult asyncResult) {
            // Waits for the archive list call to finish.
            object[] results = this.EndInvoke(asyncResult);
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoices", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetInvoices(string eBillAccountID, System.DateTime DeliveryDate) {
            // The account ID first, then DeliveryDate written as XML dateTime text; the order must
            // follow the parameters.
            object[] results = this.Invoke("GetInvoices", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            // Each DownloadFile has its Data already decoded from base64; 4000 base64 characters
            // yield 3000 bytes.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoices(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            // The callback, if given, runs on completion; asyncState comes back through the
            // IAsyncResult.
            return this.BeginInvoke("GetInvoices", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetInvoices(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from BeginGetInvoices on this instance.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoicesArchive", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetInvoicesArchive(string eBillAccountID, System.DateTime DeliveryDate) {
            // Same arguments as GetInvoices; only the operation name differs.
            object[] results = this.Invoke("GetInvoicesArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            // Returns DownloadFile entries, like GetInvoices.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoicesArchive(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            // Starts GetInvoicesArchive without blocking.
            return this.BeginInvoke("GetInvoicesArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetInvoicesArchive(System.IAsyncResult asyncResult) {
            // Completes the archive fetch and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetPDF", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetPDF(string eBillAccountID, System.DateTime DeliveryDate) {
            // Same argument pair as GetInvoices, sent under the GetPDF operation name.
            object[] results = this.Invoke("GetPDF", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            // Returns DownloadFile entries; the Filename travels next to the bytes.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPDF(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            // Async counterpart of GetPDF.
            return this.BeginInvoke("GetPDF", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetPDF(System.IAsyncResult asyncResult) {
            // Blocks until the PDF call finishes.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetPDFArchive", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetPDFArchive(string eBillAccountID, System.DateTime DeliveryDate) {
            // Same arguments again, under the GetPDFArchive operation name.
            object[] results = this.Invoke("GetPDFArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate});
            // Returns DownloadFile entries.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPDFArchive(string eBillAccountID, System.DateTime DeliveryDate, System.AsyncCallback callback, object asyncState) {
            // The operation name must match GetPDFArchive above.
            return this.BeginInvoke("GetPDFArchive", new object[] {
                        eBillAccountID,
                        DeliveryDate}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetPDFArchive(System.IAsyncResult asyncResult) {
            // Completes BeginGetPDFArchive and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Slot 0 holds the return value, as in every result method of this class.
            return ((DownloadFile[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class DownloadFile {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        /// <remarks/>
        public string Filename;
    }
}
