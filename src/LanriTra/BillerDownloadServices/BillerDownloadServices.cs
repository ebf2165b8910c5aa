/*
 * Reads biller-side data back from a SOAP service: lists of invoices, process protocols and
 * registrations, and the files behind each entry. BillerDownloadServicesWse and
 * BillerDownloadServices are identical in the shown code, with the same default endpoint and the
 * same six operations, each offered as a blocking call and as a Begin/End pair. Every list call
 * takes a biller ID and an ArchiveData flag, and each matching fetch call adds a date.
 * ProtocolReport holds a CreateDate and a FileType; its CreateDate has the same type as the date
 * parameter of GetProcessProtocol and GetRegistration, so a list entry's date can be passed
 * straight on.
 */
namespace LanriTra.BillerDownloadServices {
    using B2BWebServicesBiller;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BillerDownloadServicesSoap", Namespace="http://www.yellowworld.ch")]
    public class BillerDownloadServicesWse : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public BillerDownloadServicesWse() {
            // The default endpoint is fixed here; set Url after construction to point an instance
            // elsewhere, and the change holds for every later call on that instance.
            this.Url = "https://ebill-test.yellowworld.ch/B2BWebServices/BillerDownloadServices.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoiceList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Report[] GetInvoiceList(string BillerID, bool ArchiveData) {
            // The element order in this array must follow the parameter order of the method, since
            // values are matched to parameters by position: BillerID first, then ArchiveData.
            object[] results = this.Invoke("GetInvoiceList", new object[] {
                        BillerID,
                        ArchiveData});
            // The response's return value sits in slot 0; the cast fails with an
            // InvalidCastException if the deserialized object is not a Report array.
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoiceList(string BillerID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Passing "GetInvoiceList" makes the async path reuse the SOAP settings declared on
            // the synchronous method, so both names must stay in step.
            return this.BeginInvoke("GetInvoiceList", new object[] {
                        BillerID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public Report[] EndGetInvoiceList(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call has not finished yet, and any fault raised by the
            // service surfaces here rather than in BeginGetInvoiceList.
            object[] results = this.EndInvoke(asyncResult);
            // Same unpacking as the blocking call, so both paths return the same shape.
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoice", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetInvoice(string BillerID, System.DateTime DeliveryDate, bool ArchiveData) {
            // Three values in parameter order: BillerID, DeliveryDate, ArchiveData. The DateTime
            // is written as XML dateTime text and the bool as true or false.
            object[] results = this.Invoke("GetInvoice", new object[] {
                        BillerID,
                        DeliveryDate,
                        ArchiveData});
            // Returns the files as DownloadFile entries; their bytes arrive as base64 text and are
            // decoded back to a byte array by the serializer.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoice(string BillerID, System.DateTime DeliveryDate, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // The callback, if given, runs when the call completes; asyncState is handed back
            // unchanged through the IAsyncResult.
            return this.BeginInvoke("GetInvoice", new object[] {
                        BillerID,
                        DeliveryDate,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetInvoice(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult returned by BeginGetInvoice on this same instance.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetProcessProtocolList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ProtocolReport[] GetProcessProtocolList(string BillerID, bool ArchiveData) {
            // Same argument shape as GetInvoiceList; only the operation name and the result type
            // differ.
            object[] results = this.Invoke("GetProcessProtocolList", new object[] {
                        BillerID,
                        ArchiveData});
            // The result elements are ProtocolReport items, each with a CreateDate and a FileType,
            // as declared at the end of this file.
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProcessProtocolList(string BillerID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Starts GetProcessProtocolList without blocking; pair it with
            // EndGetProcessProtocolList.
            return this.BeginInvoke("GetProcessProtocolList", new object[] {
                        BillerID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public ProtocolReport[] EndGetProcessProtocolList(System.IAsyncResult asyncResult) {
            // Waits for and completes the call begun by BeginGetProcessProtocolList.
            object[] results = this.EndInvoke(asyncResult);
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetProcessProtocol", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetProcessProtocol(string BillerID, System.DateTime CreateDate, bool ArchiveData) {
            // CreateDate is sent as the second child element; a value taken from a ProtocolReport
            // returned by GetProcessProtocolList fits here without conversion.
            object[] results = this.Invoke("GetProcessProtocol", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData});
            // Returns DownloadFile entries, the same result type as GetInvoice.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProcessProtocol(string BillerID, System.DateTime CreateDate, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Same three arguments in the same order as the blocking GetProcessProtocol.
            return this.BeginInvoke("GetProcessProtocol", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetProcessProtocol(System.IAsyncResult asyncResult) {
            // Any fault from the service is rethrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetRegistrationList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ProtocolReport[] GetRegistrationList(string BillerID, bool ArchiveData) {
            // Mirrors GetProcessProtocolList in arguments and result type; only the operation name
            // sent differs.
            object[] results = this.Invoke("GetRegistrationList", new object[] {
                        BillerID,
                        ArchiveData});
            // Returns ProtocolReport items, as GetProcessProtocolList does.
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRegistrationList(string BillerID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // The async form of GetRegistrationList; keep the returned IAsyncResult for
            // EndGetRegistrationList.
            return this.BeginInvoke("GetRegistrationList", new object[] {
                        BillerID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public ProtocolReport[] EndGetRegistrationList(System.IAsyncResult asyncResult) {
            // Blocks until the registration list call completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetRegistration", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetRegistration(string BillerID, System.DateTime CreateDate, bool ArchiveData) {
            // Mirrors GetProcessProtocol: BillerID, CreateDate, ArchiveData in that order, with
            // only the operation name changed.
            object[] results = this.Invoke("GetRegistration", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData});
            // Returns DownloadFile entries, like the other fetch calls in this class.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRegistration(string BillerID, System.DateTime CreateDate, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Starts GetRegistration without blocking.
            return this.BeginInvoke("GetRegistration", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetRegistration(System.IAsyncResult asyncResult) {
            // Completes the call begun by BeginGetRegistration and rethrows its fault, if any.
            object[] results = this.EndInvoke(asyncResult);
            // Slot 0 again holds the return value.
            return ((DownloadFile[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="BillerDownloadServicesSoap", Namespace="http://www.yellowworld.ch")]
    public class BillerDownloadServices : Microsoft.Web.Services2.WebServicesClientProtocol {
        
        /// <remarks/>
        public BillerDownloadServices() {
            // Same default endpoint as BillerDownloadServicesWse, so instances of either class
            // reach the same host unless Url is changed.
            this.Url = "https://ebill-test.yellowworld.ch/B2BWebServices/BillerDownloadServices.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoiceList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Report[] GetInvoiceList(string BillerID, bool ArchiveData) {
            // Identical in the shown code to GetInvoiceList in BillerDownloadServicesWse: the same
            // operation name, arguments and order.
            object[] results = this.Invoke("GetInvoiceList", new object[] {
                        BillerID,
                        ArchiveData});
            // Cast from slot 0; a mismatched result type throws an InvalidCastException here.
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoiceList(string BillerID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Operation name and argument order must match the blocking GetInvoiceList above.
            return this.BeginInvoke("GetInvoiceList", new object[] {
                        BillerID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public Report[] EndGetInvoiceList(System.IAsyncResult asyncResult) {
            // Waits for the call begun by BeginGetInvoiceList.
            object[] results = this.EndInvoke(asyncResult);
            return ((Report[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetInvoice", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetInvoice(string BillerID, System.DateTime DeliveryDate, bool ArchiveData) {
            // BillerID, DeliveryDate, ArchiveData in parameter order, as the wrapped message
            // expects.
            object[] results = this.Invoke("GetInvoice", new object[] {
                        BillerID,
                        DeliveryDate,
                        ArchiveData});
            // Returns DownloadFile entries whose base64 content has already been decoded to bytes.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetInvoice(string BillerID, System.DateTime DeliveryDate, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // The callback and asyncState are passed through to the base class unchanged.
            return this.BeginInvoke("GetInvoice", new object[] {
                        BillerID,
                        DeliveryDate,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetInvoice(System.IAsyncResult asyncResult) {
            // Must be given the IAsyncResult from BeginGetInvoice on this instance.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetProcessProtocolList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ProtocolReport[] GetProcessProtocolList(string BillerID, bool ArchiveData) {
            // Requests the protocol list; only the operation name differs from GetInvoiceList.
            object[] results = this.Invoke("GetProcessProtocolList", new object[] {
                        BillerID,
                        ArchiveData});
            // ProtocolReport items; their CreateDate values feed GetProcessProtocol.
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProcessProtocolList(string BillerID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // The async counterpart of GetProcessProtocolList.
            return this.BeginInvoke("GetProcessProtocolList", new object[] {
                        BillerID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public ProtocolReport[] EndGetProcessProtocolList(System.IAsyncResult asyncResult) {
            // Any service fault surfaces here.
            object[] results = this.EndInvoke(asyncResult);
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetProcessProtocol", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetProcessProtocol(string BillerID, System.DateTime CreateDate, bool ArchiveData) {
            // The CreateDate sent here can come straight from a ProtocolReport.
            object[] results = this.Invoke("GetProcessProtocol", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData});
            // Returns DownloadFile entries.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProcessProtocol(string BillerID, System.DateTime CreateDate, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Same argument order as the blocking call.
            return this.BeginInvoke("GetProcessProtocol", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetProcessProtocol(System.IAsyncResult asyncResult) {
            // Completes BeginGetProcessProtocol.
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetRegistrationList", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ProtocolReport[] GetRegistrationList(string BillerID, bool ArchiveData) {
            // Same shape as GetProcessProtocolList; only the operation name differs.
            object[] results = this.Invoke("GetRegistrationList", new object[] {
                        BillerID,
                        ArchiveData});
            // Returns ProtocolReport items.
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRegistrationList(string BillerID, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // Starts the registration list call asynchronously.
            return this.BeginInvoke("GetRegistrationList", new object[] {
                        BillerID,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public ProtocolReport[] EndGetRegistrationList(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((ProtocolReport[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.yellowworld.ch/GetRegistration", RequestNamespace="http://www.yellowworld.ch", ResponseNamespace="http://www.yellowworld.ch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public DownloadFile[] GetRegistration(string BillerID, System.DateTime CreateDate, bool ArchiveData) {
            // BillerID, CreateDate, ArchiveData in parameter order, as in GetProcessProtocol.
            object[] results = this.Invoke("GetRegistration", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData});
            // Returns DownloadFile entries.
            return ((DownloadFile[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRegistration(string BillerID, System.DateTime CreateDate, bool ArchiveData, System.AsyncCallback callback, object asyncState) {
            // The async form of GetRegistration.
            return this.BeginInvoke("GetRegistration", new object[] {
                        BillerID,
                        CreateDate,
                        ArchiveData}, callback, asyncState);
        }
        
        /// <remarks/>
        public DownloadFile[] EndGetRegistration(System.IAsyncResult asyncResult) {
            // Completes BeginGetRegistration.
            object[] results = this.EndInvoke(asyncResult);
            // Slot 0 holds the return value, as in every End method in this file.
            return ((DownloadFile[])(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.yellowworld.ch")]
    public class ProtocolReport {
        
        /// <remarks/>
        public System.DateTime CreateDate;
        
        /// <remarks/>
        public string FileType;
    }
}
