using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml.Serialization;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace QuadeRa.AT.comunicarSeriesWS {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SeriesWSPortBinding", Namespace="http://at.gov.pt/")]
    public partial class SeriesWSService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback registarSerieOperationCompleted;
        
        private System.Threading.SendOrPostCallback finalizarSerieOperationCompleted;
        
        private System.Threading.SendOrPostCallback consultarSeriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback anularSerieOperationCompleted;

        private SeriesAT.Security _security;

        public SeriesAT.Security SecurityToken
        {
            get
            {
                return this._security;
            }
            set
            {
                this._security = value;
            }
        }

        /// <remarks/>
        public SeriesWSService() {
            this.Url = "http://localhost:7001/seriesbo/SeriesWSService";
        }
        
        /// <remarks/>
        public event registarSerieCompletedEventHandler registarSerieCompleted;
        
        /// <remarks/>
        public event finalizarSerieCompletedEventHandler finalizarSerieCompleted;
        
        /// <remarks/>
        public event consultarSeriesCompletedEventHandler consultarSeriesCompleted;
        
        /// <remarks/>
        public event anularSerieCompletedEventHandler anularSerieCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://at.gov.pt/", ResponseNamespace="http://at.gov.pt/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("registarSerieResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public seriesResp registarSerie([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string serie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string tipoSerie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string classeDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string tipoDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")] string numInicialSeq, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")] System.DateTime dataInicioPrevUtiliz, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")] string numCertSWFatur, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string meioProcessamento) {
            object[] results = this.Invoke("registarSerie", new object[] {
                        serie,
                        tipoSerie,
                        classeDoc,
                        tipoDoc,
                        numInicialSeq,
                        dataInicioPrevUtiliz,
                        numCertSWFatur,
                        meioProcessamento});
            return ((seriesResp)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginregistarSerie(string serie, string tipoSerie, string classeDoc, string tipoDoc, string numInicialSeq, System.DateTime dataInicioPrevUtiliz, string numCertSWFatur, string meioProcessamento, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("registarSerie", new object[] {
                        serie,
                        tipoSerie,
                        classeDoc,
                        tipoDoc,
                        numInicialSeq,
                        dataInicioPrevUtiliz,
                        numCertSWFatur,
                        meioProcessamento}, callback, asyncState);
        }
        
        /// <remarks/>
        public seriesResp EndregistarSerie(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((seriesResp)(results[0]));
        }
        
        /// <remarks/>
        public void registarSerieAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string numInicialSeq, System.DateTime dataInicioPrevUtiliz, string numCertSWFatur, string meioProcessamento) {
            this.registarSerieAsync(serie, tipoSerie, classeDoc, tipoDoc, numInicialSeq, dataInicioPrevUtiliz, numCertSWFatur, meioProcessamento, null);
        }
        
        /// <remarks/>
        public void registarSerieAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string numInicialSeq, System.DateTime dataInicioPrevUtiliz, string numCertSWFatur, string meioProcessamento, object userState) {
            if ((this.registarSerieOperationCompleted == null)) {
                this.registarSerieOperationCompleted = new System.Threading.SendOrPostCallback(this.OnregistarSerieOperationCompleted);
            }
            this.InvokeAsync("registarSerie", new object[] {
                        serie,
                        tipoSerie,
                        classeDoc,
                        tipoDoc,
                        numInicialSeq,
                        dataInicioPrevUtiliz,
                        numCertSWFatur,
                        meioProcessamento}, this.registarSerieOperationCompleted, userState);
        }
        
        private void OnregistarSerieOperationCompleted(object arg) {
            if ((this.registarSerieCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.registarSerieCompleted(this, new registarSerieCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://at.gov.pt/", ResponseNamespace="http://at.gov.pt/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("finalizarSerieResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public seriesResp finalizarSerie([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string serie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string classeDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string tipoDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codValidacaoSerie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")] string seqUltimoDocEmitido, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string justificacao) {
            object[] results = this.Invoke("finalizarSerie", new object[] {
                        serie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        seqUltimoDocEmitido,
                        justificacao});
            return ((seriesResp)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginfinalizarSerie(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string seqUltimoDocEmitido, string justificacao, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("finalizarSerie", new object[] {
                        serie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        seqUltimoDocEmitido,
                        justificacao}, callback, asyncState);
        }
        
        /// <remarks/>
        public seriesResp EndfinalizarSerie(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((seriesResp)(results[0]));
        }
        
        /// <remarks/>
        public void finalizarSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string seqUltimoDocEmitido, string justificacao) {
            this.finalizarSerieAsync(serie, classeDoc, tipoDoc, codValidacaoSerie, seqUltimoDocEmitido, justificacao, null);
        }
        
        /// <remarks/>
        public void finalizarSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string seqUltimoDocEmitido, string justificacao, object userState) {
            if ((this.finalizarSerieOperationCompleted == null)) {
                this.finalizarSerieOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfinalizarSerieOperationCompleted);
            }
            this.InvokeAsync("finalizarSerie", new object[] {
                        serie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        seqUltimoDocEmitido,
                        justificacao}, this.finalizarSerieOperationCompleted, userState);
        }
        
        private void OnfinalizarSerieOperationCompleted(object arg) {
            if ((this.finalizarSerieCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.finalizarSerieCompleted(this, new finalizarSerieCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://at.gov.pt/", ResponseNamespace="http://at.gov.pt/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("consultarSeriesResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public consultSeriesResp consultarSeries([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string serie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string tipoSerie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string classeDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string tipoDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codValidacaoSerie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")] System.DateTime dataRegistoDe, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")] [System.Xml.Serialization.XmlIgnoreAttribute()] bool dataRegistoDeSpecified, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")] System.DateTime dataRegistoAte, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")] [System.Xml.Serialization.XmlIgnoreAttribute()] bool dataRegistoAteSpecified, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string estado, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string meioProcessamento) {
            object[] results = this.Invoke("consultarSeries", new object[] {
                        serie,
                        tipoSerie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        dataRegistoDe,
                        dataRegistoDeSpecified,
                        dataRegistoAte,
                        dataRegistoAteSpecified,
                        estado,
                        meioProcessamento});
            return ((consultSeriesResp)(results[0]));
        }
        
        /// <remarks/>
        public consultSeriesResp consultarSeries() {
            object[] results = this.Invoke("consultarSeries", new object[0]);
            return ((consultSeriesResp)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginconsultarSeries(string serie, string tipoSerie, string classeDoc, string tipoDoc, string codValidacaoSerie, System.DateTime dataRegistoDe, bool dataRegistoDeSpecified, System.DateTime dataRegistoAte, bool dataRegistoAteSpecified, string estado, string meioProcessamento, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("consultarSeries", new object[] {
                        serie,
                        tipoSerie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        dataRegistoDe,
                        dataRegistoDeSpecified,
                        dataRegistoAte,
                        dataRegistoAteSpecified,
                        estado,
                        meioProcessamento}, callback, asyncState);
        }
        
        /// <remarks/>
        public consultSeriesResp EndconsultarSeries(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((consultSeriesResp)(results[0]));
        }
        
        /// <remarks/>
        public void consultarSeriesAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string codValidacaoSerie, System.DateTime dataRegistoDe, bool dataRegistoDeSpecified, System.DateTime dataRegistoAte, bool dataRegistoAteSpecified, string estado, string meioProcessamento) {
            this.consultarSeriesAsync(serie, tipoSerie, classeDoc, tipoDoc, codValidacaoSerie, dataRegistoDe, dataRegistoDeSpecified, dataRegistoAte, dataRegistoAteSpecified, estado, meioProcessamento, null);
        }
        
        /// <remarks/>
        public void consultarSeriesAsync(string serie, string tipoSerie, string classeDoc, string tipoDoc, string codValidacaoSerie, System.DateTime dataRegistoDe, bool dataRegistoDeSpecified, System.DateTime dataRegistoAte, bool dataRegistoAteSpecified, string estado, string meioProcessamento, object userState) {
            if ((this.consultarSeriesOperationCompleted == null)) {
                this.consultarSeriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconsultarSeriesOperationCompleted);
            }
            this.InvokeAsync("consultarSeries", new object[] {
                        serie,
                        tipoSerie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        dataRegistoDe,
                        dataRegistoDeSpecified,
                        dataRegistoAte,
                        dataRegistoAteSpecified,
                        estado,
                        meioProcessamento}, this.consultarSeriesOperationCompleted, userState);
        }
        
        private void OnconsultarSeriesOperationCompleted(object arg) {
            if ((this.consultarSeriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.consultarSeriesCompleted(this, new consultarSeriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://at.gov.pt/", ResponseNamespace="http://at.gov.pt/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("anularSerieResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public seriesResp anularSerie([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string serie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string classeDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string tipoDoc, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codValidacaoSerie, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string motivo, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool declaracaoNaoEmissao) {
            object[] results = this.Invoke("anularSerie", new object[] {
                        serie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        motivo,
                        declaracaoNaoEmissao});
            return ((seriesResp)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginanularSerie(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string motivo, bool declaracaoNaoEmissao, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("anularSerie", new object[] {
                        serie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        motivo,
                        declaracaoNaoEmissao}, callback, asyncState);
        }
        
        /// <remarks/>
        public seriesResp EndanularSerie(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((seriesResp)(results[0]));
        }
        
        /// <remarks/>
        public void anularSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string motivo, bool declaracaoNaoEmissao) {
            this.anularSerieAsync(serie, classeDoc, tipoDoc, codValidacaoSerie, motivo, declaracaoNaoEmissao, null);
        }
        
        /// <remarks/>
        public void anularSerieAsync(string serie, string classeDoc, string tipoDoc, string codValidacaoSerie, string motivo, bool declaracaoNaoEmissao, object userState) {
            if ((this.anularSerieOperationCompleted == null)) {
                this.anularSerieOperationCompleted = new System.Threading.SendOrPostCallback(this.OnanularSerieOperationCompleted);
            }
            this.InvokeAsync("anularSerie", new object[] {
                        serie,
                        classeDoc,
                        tipoDoc,
                        codValidacaoSerie,
                        motivo,
                        declaracaoNaoEmissao}, this.anularSerieOperationCompleted, userState);
        }
        
        private void OnanularSerieOperationCompleted(object arg) {
            if ((this.anularSerieCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.anularSerieCompleted(this, new anularSerieCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class seriesResp {
        private seriesInfo infoSerieField;

        private operationResultInfo infoResultOperField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public seriesInfo infoSerie {
            get {
                return this.infoSerieField;
            }
            set {
                this.infoSerieField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public operationResultInfo infoResultOper {
            get {
                return this.infoResultOperField;
            }
            set {
                this.infoResultOperField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class seriesInfo {
        
        private string serieField;
        
        private string tipoSerieField;
        
        private string classeDocField;
        
        private string tipoDocField;
        
        private string numInicialSeqField;
        
        private string numFinalSeqField;
        
        private System.DateTime dataInicioPrevUtilizField;
        
        private string seqUltimoDocEmitidoField;
        
        private string meioProcessamentoField;
        
        private string numCertSWFaturField;
        
        private string codValidacaoSerieField;
        
        private System.DateTime dataRegistoField;
        
        private string estadoField;
        
        private string motivoEstadoField;
        
        private string justificacaoField;
        
        private System.DateTime dataEstadoField;
        
        private string nifComunicouField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serie {
            get {
                return this.serieField;
            }
            set {
                this.serieField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoSerie {
            get {
                return this.tipoSerieField;
            }
            set {
                this.tipoSerieField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string classeDoc {
            get {
                return this.classeDocField;
            }
            set {
                this.classeDocField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tipoDoc {
            get {
                return this.tipoDocField;
            }
            set {
                this.tipoDocField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string numInicialSeq {
            get {
                return this.numInicialSeqField;
            }
            set {
                this.numInicialSeqField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string numFinalSeq {
            get {
                return this.numFinalSeqField;
            }
            set {
                this.numFinalSeqField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime dataInicioPrevUtiliz {
            get {
                return this.dataInicioPrevUtilizField;
            }
            set {
                this.dataInicioPrevUtilizField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string seqUltimoDocEmitido {
            get {
                return this.seqUltimoDocEmitidoField;
            }
            set {
                this.seqUltimoDocEmitidoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string meioProcessamento {
            get {
                return this.meioProcessamentoField;
            }
            set {
                this.meioProcessamentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string numCertSWFatur {
            get {
                return this.numCertSWFaturField;
            }
            set {
                this.numCertSWFaturField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codValidacaoSerie {
            get {
                return this.codValidacaoSerieField;
            }
            set {
                this.codValidacaoSerieField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime dataRegisto {
            get {
                return this.dataRegistoField;
            }
            set {
                this.dataRegistoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estado {
            get {
                return this.estadoField;
            }
            set {
                this.estadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string motivoEstado {
            get {
                return this.motivoEstadoField;
            }
            set {
                this.motivoEstadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string justificacao {
            get {
                return this.justificacaoField;
            }
            set {
                this.justificacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime dataEstado {
            get {
                return this.dataEstadoField;
            }
            set {
                this.dataEstadoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nifComunicou {
            get {
                return this.nifComunicouField;
            }
            set {
                this.nifComunicouField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class consultSeriesResp {
        private seriesInfo[] infoSerieField;

        private operationResultInfo infoResultOperField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("infoSerie", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public seriesInfo[] infoSerie {
            get {
                return this.infoSerieField;
            }
            set {
                this.infoSerieField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public operationResultInfo infoResultOper {
            get {
                return this.infoResultOperField;
            }
            set {
                this.infoResultOperField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://at.gov.pt/")]
    public partial class operationResultInfo {
        
        private string codResultOperField;
        
        private string msgResultOperField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string codResultOper {
            get {
                return this.codResultOperField;
            }
            set {
                this.codResultOperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msgResultOper {
            get {
                return this.msgResultOperField;
            }
            set {
                this.msgResultOperField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    public delegate void registarSerieCompletedEventHandler(object sender, registarSerieCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class registarSerieCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal registarSerieCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public seriesResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((seriesResp)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    public delegate void finalizarSerieCompletedEventHandler(object sender, finalizarSerieCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class finalizarSerieCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal finalizarSerieCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public seriesResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((seriesResp)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    public delegate void consultarSeriesCompletedEventHandler(object sender, consultarSeriesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class consultarSeriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal consultarSeriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public consultSeriesResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((consultSeriesResp)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    public delegate void anularSerieCompletedEventHandler(object sender, anularSerieCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class anularSerieCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal anularSerieCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public seriesResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((seriesResp)(this.results[0]));
            }
        }
    }
}

namespace SeriesAT
{
    public static class ATEncryptor
    {
        public static byte[] SymmetricKey { get; set; } = new byte[16];
        
        public static ICryptoTransform Encryptor { get; set; }

        private static void CreateEncryptor()
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(SymmetricKey);
            }
            var algorithm = SymmetricAlgorithm.Create();
            algorithm.Key = SymmetricKey;
            algorithm.IV = SymmetricKey;
            algorithm.Mode = CipherMode.ECB;
            Encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV);
        }

        private static string GenerateNonce()
        {

            var cert = new X509Certificate2("ChaveCifraPublicaAT2023.cer");

            if (Encryptor == null)
                CreateEncryptor();

            using (var rsa = new RSACryptoServiceProvider())
            {
                var publicKeyString = cert.PublicKey.Key.ToXmlString(false);

                rsa.FromXmlString(publicKeyString);
                return Convert.ToBase64String(rsa.Encrypt(SymmetricKey, false));
            }
        }

        private static string EncryptBytes(byte[] toCypher)
        {
            if (Encryptor == null)
                CreateEncryptor();

            using (var msEncrypt = new MemoryStream())
            {
                using (var csEncrypt = new CryptoStream(msEncrypt, Encryptor, CryptoStreamMode.Write))
                {
                    csEncrypt.Write(toCypher, 0, toCypher.Length);

                    csEncrypt.FlushFinalBlock();
                    return Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static object Sign(string PasswordPlain, DateTime dataCriacao)
        {
            CreateEncryptor();

            var passEncrypted = EncryptBytes(PasswordPlain.ToBytes());
            var dataCriacaoStr = dataCriacao.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            var digest = EncryptBytes(CalcSHA1(SymmetricKey.Concat(dataCriacaoStr.ToBytes()).Concat(PasswordPlain.ToBytes()).ToArray()));

            var nonce = GenerateNonce();

            return new
            {
                password = passEncrypted,
                digest,
                created = dataCriacaoStr,
                nonce
            };
        }

        private static byte[] CalcSHA1(byte[] value)
        {
            using (var hash = new SHA1Managed())
            {
                return hash.ComputeHash(value);
            }
        }


        public static byte[] ToBytes(this string Value) => Encoding.UTF8.GetBytes(Value);
    }
}
