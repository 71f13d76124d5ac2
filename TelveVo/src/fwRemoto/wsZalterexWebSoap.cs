namespace TelveVo.fwRemoto {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="fwRemoto.wsZalterexWebSoap")]
    public interface wsZalterexWebSoap {
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listaPorDentista está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listaPorDentista", ReplyAction="*")]
        listaPorDentistaResponse listaPorDentista(listaPorDentistaRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listaPorIndicacaoOuPacienteData está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listaPorIndicacaoOuPacienteData", ReplyAction="*")]
        listaPorIndicacaoOuPacienteDataResponse listaPorIndicacaoOuPacienteData(listaPorIndicacaoOuPacienteDataRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listaPorIdRemoto está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listaPorIdRemoto", ReplyAction="*")]
        listaPorIdRemotoResponse listaPorIdRemoto(listaPorIdRemotoRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listaAgendamentoRemoto está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listaAgendamentoRemoto", ReplyAction="*")]
        listaAgendamentoRemotoResponse listaAgendamentoRemoto(listaAgendamentoRemotoRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listarAtendimentoServicosRemoto está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listarAtendimentoServicosRemoto", ReplyAction="*")]
        listarAtendimentoServicosRemotoResponse listarAtendimentoServicosRemoto(listarAtendimentoServicosRemotoRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listarImagens está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listarImagens", ReplyAction="*")]
        listarImagensResponse listarImagens(listarImagensRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/ListarParametros está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ListarParametros", ReplyAction="*")]
        ListarParametrosResponse ListarParametros(ListarParametrosRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/ListarParametrosSimplesComRetorno está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ListarParametrosSimplesComRetorno", ReplyAction="*")]
        ListarParametrosSimplesComRetornoResponse ListarParametrosSimplesComRetorno(ListarParametrosSimplesComRetornoRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/ListarParametrosSimples está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ListarParametrosSimples", ReplyAction="*")]
        ListarParametrosSimplesResponse ListarParametrosSimples(ListarParametrosSimplesRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/ListarParametrosFacil está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ListarParametrosFacil", ReplyAction="*")]
        ListarParametrosFacilResponse ListarParametrosFacil(ListarParametrosFacilRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/ListarParametrosAvancado está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ListarParametrosAvancado", ReplyAction="*")]
        ListarParametrosAvancadoResponse ListarParametrosAvancado(ListarParametrosAvancadoRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/RegistraDentista está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RegistraDentista", ReplyAction="*")]
        RegistraDentistaResponse RegistraDentista(RegistraDentistaRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/getClinicas está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getClinicas", ReplyAction="*")]
        getClinicasResponse getClinicas(getClinicasRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/TrocarSenhaIndicacao está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/TrocarSenhaIndicacao", ReplyAction="*")]
        TrocarSenhaIndicacaoResponse TrocarSenhaIndicacao(TrocarSenhaIndicacaoRequest request);
        
        // CODEGEN: Mensagem de contrato de operação http://tempuri.org/listarSincronizacao está encapsulada em invólucro.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/listarSincronizacao", ReplyAction="*")]
        listarSincronizacaoResponse listarSincronizacao(listarSincronizacaoRequest request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class wsZalterexWebSoapClient : System.ServiceModel.ClientBase<wsZalterexWebSoap>, wsZalterexWebSoap {
        
        /// <remarks/>
        public wsZalterexWebSoapClient() {
        }
        
        /// <remarks/>
        public wsZalterexWebSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public wsZalterexWebSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public wsZalterexWebSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public wsZalterexWebSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listaPorDentistaResponse wsZalterexWebSoap.listaPorDentista(listaPorDentistaRequest request) {
            return base.Channel.listaPorDentista(request);
        }
        
        /// <remarks/>
        public Atendimento[] listaPorDentista(string usuario, string senha) {
            listaPorDentistaRequest inValue = new listaPorDentistaRequest();
            inValue.Body = new listaPorDentistaRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            listaPorDentistaResponse retVal = ((wsZalterexWebSoap)(this)).listaPorDentista(inValue);
            return retVal.Body.listaPorDentistaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listaPorIndicacaoOuPacienteDataResponse wsZalterexWebSoap.listaPorIndicacaoOuPacienteData(listaPorIndicacaoOuPacienteDataRequest request) {
            return base.Channel.listaPorIndicacaoOuPacienteData(request);
        }
        
        /// <remarks/>
        public Atendimento[] listaPorIndicacaoOuPacienteData(string usuario, string senha, int idIndicacao, int idPaciente, string nomePaciente, int Meses, System.DateTime dataFixa) {
            listaPorIndicacaoOuPacienteDataRequest inValue = new listaPorIndicacaoOuPacienteDataRequest();
            inValue.Body = new listaPorIndicacaoOuPacienteDataRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            inValue.Body.idIndicacao = idIndicacao;
            inValue.Body.idPaciente = idPaciente;
            inValue.Body.nomePaciente = nomePaciente;
            inValue.Body.Meses = Meses;
            inValue.Body.dataFixa = dataFixa;
            listaPorIndicacaoOuPacienteDataResponse retVal = ((wsZalterexWebSoap)(this)).listaPorIndicacaoOuPacienteData(inValue);
            return retVal.Body.listaPorIndicacaoOuPacienteDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listaPorIdRemotoResponse wsZalterexWebSoap.listaPorIdRemoto(listaPorIdRemotoRequest request) {
            return base.Channel.listaPorIdRemoto(request);
        }
        
        /// <remarks/>
        public Atendimento[] listaPorIdRemoto(string usuario, string senha, int id) {
            listaPorIdRemotoRequest inValue = new listaPorIdRemotoRequest();
            inValue.Body = new listaPorIdRemotoRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            inValue.Body.id = id;
            listaPorIdRemotoResponse retVal = ((wsZalterexWebSoap)(this)).listaPorIdRemoto(inValue);
            return retVal.Body.listaPorIdRemotoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listaAgendamentoRemotoResponse wsZalterexWebSoap.listaAgendamentoRemoto(listaAgendamentoRemotoRequest request) {
            return base.Channel.listaAgendamentoRemoto(request);
        }
        
        /// <remarks/>
        public Atendimento_Agendamento[] listaAgendamentoRemoto(string usuario, string senha, int idAtendimento) {
            listaAgendamentoRemotoRequest inValue = new listaAgendamentoRemotoRequest();
            inValue.Body = new listaAgendamentoRemotoRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            inValue.Body.idAtendimento = idAtendimento;
            listaAgendamentoRemotoResponse retVal = ((wsZalterexWebSoap)(this)).listaAgendamentoRemoto(inValue);
            return retVal.Body.listaAgendamentoRemotoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listarAtendimentoServicosRemotoResponse wsZalterexWebSoap.listarAtendimentoServicosRemoto(listarAtendimentoServicosRemotoRequest request) {
            return base.Channel.listarAtendimentoServicosRemoto(request);
        }
        
        /// <remarks/>
        public AtendServico[] listarAtendimentoServicosRemoto(string usuario, string senha, int idAtendimento) {
            listarAtendimentoServicosRemotoRequest inValue = new listarAtendimentoServicosRemotoRequest();
            inValue.Body = new listarAtendimentoServicosRemotoRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            inValue.Body.idAtendimento = idAtendimento;
            listarAtendimentoServicosRemotoResponse retVal = ((wsZalterexWebSoap)(this)).listarAtendimentoServicosRemoto(inValue);
            return retVal.Body.listarAtendimentoServicosRemotoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listarImagensResponse wsZalterexWebSoap.listarImagens(listarImagensRequest request) {
            return base.Channel.listarImagens(request);
        }
        
        /// <remarks/>
        public ImagensPaciente[] listarImagens(int atendimento, string usuario, string senha) {
            listarImagensRequest inValue = new listarImagensRequest();
            inValue.Body = new listarImagensRequestBody();
            inValue.Body.atendimento = atendimento;
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            listarImagensResponse retVal = ((wsZalterexWebSoap)(this)).listarImagens(inValue);
            return retVal.Body.listarImagensResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ListarParametrosResponse wsZalterexWebSoap.ListarParametros(ListarParametrosRequest request) {
            return base.Channel.ListarParametros(request);
        }
        
        /// <remarks/>
        public string ListarParametros(string ParaE01, string ParaA02, string ParaL03, string ParaL04) {
            ListarParametrosRequest inValue = new ListarParametrosRequest();
            inValue.Body = new ListarParametrosRequestBody();
            inValue.Body.ParaE01 = ParaE01;
            inValue.Body.ParaA02 = ParaA02;
            inValue.Body.ParaL03 = ParaL03;
            inValue.Body.ParaL04 = ParaL04;
            ListarParametrosResponse retVal = ((wsZalterexWebSoap)(this)).ListarParametros(inValue);
            return retVal.Body.ListarParametrosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ListarParametrosSimplesComRetornoResponse wsZalterexWebSoap.ListarParametrosSimplesComRetorno(ListarParametrosSimplesComRetornoRequest request) {
            return base.Channel.ListarParametrosSimplesComRetorno(request);
        }
        
        /// <remarks/>
        public string ListarParametrosSimplesComRetorno(string ParaE01, string ParaA02, string ParaL03, string C04, string R05) {
            ListarParametrosSimplesComRetornoRequest inValue = new ListarParametrosSimplesComRetornoRequest();
            inValue.Body = new ListarParametrosSimplesComRetornoRequestBody();
            inValue.Body.ParaE01 = ParaE01;
            inValue.Body.ParaA02 = ParaA02;
            inValue.Body.ParaL03 = ParaL03;
            inValue.Body.C04 = C04;
            inValue.Body.R05 = R05;
            ListarParametrosSimplesComRetornoResponse retVal = ((wsZalterexWebSoap)(this)).ListarParametrosSimplesComRetorno(inValue);
            return retVal.Body.ListarParametrosSimplesComRetornoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ListarParametrosSimplesResponse wsZalterexWebSoap.ListarParametrosSimples(ListarParametrosSimplesRequest request) {
            return base.Channel.ListarParametrosSimples(request);
        }
        
        /// <remarks/>
        public string ListarParametrosSimples(string ParaE01, string ParaA02, string ParaL03) {
            ListarParametrosSimplesRequest inValue = new ListarParametrosSimplesRequest();
            inValue.Body = new ListarParametrosSimplesRequestBody();
            inValue.Body.ParaE01 = ParaE01;
            inValue.Body.ParaA02 = ParaA02;
            inValue.Body.ParaL03 = ParaL03;
            ListarParametrosSimplesResponse retVal = ((wsZalterexWebSoap)(this)).ListarParametrosSimples(inValue);
            return retVal.Body.ListarParametrosSimplesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ListarParametrosFacilResponse wsZalterexWebSoap.ListarParametrosFacil(ListarParametrosFacilRequest request) {
            return base.Channel.ListarParametrosFacil(request);
        }
        
        /// <remarks/>
        public string ListarParametrosFacil(string ParaE01, string ParaA02, string ParaL03, string ParaF04) {
            ListarParametrosFacilRequest inValue = new ListarParametrosFacilRequest();
            inValue.Body = new ListarParametrosFacilRequestBody();
            inValue.Body.ParaE01 = ParaE01;
            inValue.Body.ParaA02 = ParaA02;
            inValue.Body.ParaL03 = ParaL03;
            inValue.Body.ParaF04 = ParaF04;
            ListarParametrosFacilResponse retVal = ((wsZalterexWebSoap)(this)).ListarParametrosFacil(inValue);
            return retVal.Body.ListarParametrosFacilResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ListarParametrosAvancadoResponse wsZalterexWebSoap.ListarParametrosAvancado(ListarParametrosAvancadoRequest request) {
            return base.Channel.ListarParametrosAvancado(request);
        }
        
        /// <remarks/>
        public string ListarParametrosAvancado(string N00, string E00, string P00, string ParaE01, string ParaA02, string ParaL03, string S01, string p04, string s02, string r01) {
            ListarParametrosAvancadoRequest inValue = new ListarParametrosAvancadoRequest();
            inValue.Body = new ListarParametrosAvancadoRequestBody();
            inValue.Body.N00 = N00;
            inValue.Body.E00 = E00;
            inValue.Body.P00 = P00;
            inValue.Body.ParaE01 = ParaE01;
            inValue.Body.ParaA02 = ParaA02;
            inValue.Body.ParaL03 = ParaL03;
            inValue.Body.S01 = S01;
            inValue.Body.p04 = p04;
            inValue.Body.s02 = s02;
            inValue.Body.r01 = r01;
            ListarParametrosAvancadoResponse retVal = ((wsZalterexWebSoap)(this)).ListarParametrosAvancado(inValue);
            return retVal.Body.ListarParametrosAvancadoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RegistraDentistaResponse wsZalterexWebSoap.RegistraDentista(RegistraDentistaRequest request) {
            return base.Channel.RegistraDentista(request);
        }
        
        /// <remarks/>
        public void RegistraDentista(string usuario, string senha, string clinica) {
            RegistraDentistaRequest inValue = new RegistraDentistaRequest();
            inValue.Body = new RegistraDentistaRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            inValue.Body.clinica = clinica;
            RegistraDentistaResponse retVal = ((wsZalterexWebSoap)(this)).RegistraDentista(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        getClinicasResponse wsZalterexWebSoap.getClinicas(getClinicasRequest request) {
            return base.Channel.getClinicas(request);
        }
        
        /// <remarks/>
        public ArrayOfString getClinicas(string usuario, string senha) {
            getClinicasRequest inValue = new getClinicasRequest();
            inValue.Body = new getClinicasRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            getClinicasResponse retVal = ((wsZalterexWebSoap)(this)).getClinicas(inValue);
            return retVal.Body.getClinicasResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        TrocarSenhaIndicacaoResponse wsZalterexWebSoap.TrocarSenhaIndicacao(TrocarSenhaIndicacaoRequest request) {
            return base.Channel.TrocarSenhaIndicacao(request);
        }
        
        /// <remarks/>
        public bool TrocarSenhaIndicacao(string usuario, string senhaAtual, string novaSenha) {
            TrocarSenhaIndicacaoRequest inValue = new TrocarSenhaIndicacaoRequest();
            inValue.Body = new TrocarSenhaIndicacaoRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senhaAtual = senhaAtual;
            inValue.Body.novaSenha = novaSenha;
            TrocarSenhaIndicacaoResponse retVal = ((wsZalterexWebSoap)(this)).TrocarSenhaIndicacao(inValue);
            return retVal.Body.TrocarSenhaIndicacaoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        listarSincronizacaoResponse wsZalterexWebSoap.listarSincronizacao(listarSincronizacaoRequest request) {
            return base.Channel.listarSincronizacao(request);
        }
        
        /// <remarks/>
        public ImagensPaciente[] listarSincronizacao(string usuario, string senha, System.DateTime dataIni, System.DateTime dataFim, string subPasta, string padraoArquivos) {
            listarSincronizacaoRequest inValue = new listarSincronizacaoRequest();
            inValue.Body = new listarSincronizacaoRequestBody();
            inValue.Body.usuario = usuario;
            inValue.Body.senha = senha;
            inValue.Body.dataIni = dataIni;
            inValue.Body.dataFim = dataFim;
            inValue.Body.subPasta = subPasta;
            inValue.Body.padraoArquivos = padraoArquivos;
            listarSincronizacaoResponse retVal = ((wsZalterexWebSoap)(this)).listarSincronizacao(inValue);
            return retVal.Body.listarSincronizacaoResult;
        }
    }
}
