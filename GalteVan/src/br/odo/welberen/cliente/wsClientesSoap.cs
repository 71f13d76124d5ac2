namespace GalteVan.br.odo.welberen.cliente {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="GalteVan.br.odo.welberen.cliente.wsClientesSoap")]
    public interface wsClientesSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getLicenca", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Licenca getLicenca(int appID, string serialMaquina);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getClinica", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string getClinica(string maquina, int sistema);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getDadosCliente", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Cliente getDadosCliente(string login, string senha, int id);
    }
}
