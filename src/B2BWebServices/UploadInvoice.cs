/*
 * Uploads invoices to a SOAP service and returns the ones the service reports as not processed.
 * The UploadInvoice client sends an Invoice array and a biller ID as one wrapped, literal document
 * call. Each Invoice holds a file type, a transaction ID and raw bytes. NotProcessedInvoice
 * carries only the file type and the transaction ID, so callers can match returned entries to what
 * they sent by those two values. Callers either block on UploadFiles or pair BeginUploadFiles with
 * EndUploadFiles.
 */
namespace B2BWebServices {
    
    
    /// <remarks/>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="UploadInvoiceSoap", Namespace="http://www.yellowworld.ch")]
    public class UploadInvoice : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public UploadInvoice() {
            // Every new instance starts at this fixed endpoint; assign Url after construction to
            // reach a different host.
            this.Url = "https://business-test.yellowworld.ch:9443/B2BWebServices/uploadinvoice.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/UploadFiles", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public NotProcessedInvoice[] UploadFiles([System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] Invoice[] invoices, string BillerID) {
            // In the wrapped style the request element is named after the operation and each child
            // after its parameter, so renaming invoices or BillerID changes the message sent. Data
            // goes out as base64 text, so 3000 bytes become 4000 characters. The string must match
            // this method's name, because the base class finds the SOAP settings by it.
            object[] results = this.Invoke("UploadFiles", new object[] {
                        invoices,
                        BillerID});
            // Slot 0 of the result array holds the deserialized return value; a response without
            // items gives whatever the serializer produced for an absent array.
            return ((NotProcessedInvoice[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUploadFiles(Invoice[] invoices, string BillerID, System.AsyncCallback callback, object asyncState) {
            // Uses the same operation name, so it reuses UploadFiles' SOAP settings; keep the
            // returned IAsyncResult to hand to EndUploadFiles.
            return this.BeginInvoke("UploadFiles", new object[] {
                        invoices,
                        BillerID}, callback, asyncState);
        }
        
        /// <remarks/>
        public NotProcessedInvoice[] EndUploadFiles(System.IAsyncResult asyncResult) {
            // Blocks until the call started by BeginUploadFiles completes, and rethrows here any
            // error from that call.
            object[] results = this.EndInvoke(asyncResult);
            return ((NotProcessedInvoice[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class Invoice {
        
        /// <remarks/>
        public string FileType;
        
        /// <remarks/>
        public string TransactionID;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class NotProcessedInvoice {
        
        /// <remarks/>
        public string FileType;
        
        /// <remarks/>
        public string TransactionID;
    }
}
