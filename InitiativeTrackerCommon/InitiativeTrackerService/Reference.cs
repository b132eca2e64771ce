namespace InitiativeTrackerCommon.InitiativeTrackerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="InitiativeTrackerService.IInitiativeTrackerService")]
    public interface IInitiativeTrackerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInitiativeTrackerService/RegisterTracker", ReplyAction="http://tempuri.org/IInitiativeTrackerService/RegisterTrackerResponse")]
        int RegisterTracker(string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInitiativeTrackerService/UpdateTracker", ReplyAction="http://tempuri.org/IInitiativeTrackerService/UpdateTrackerResponse")]
        void UpdateTracker(int trackerId, string password, byte[] data);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class InitiativeTrackerServiceClient : System.ServiceModel.ClientBase<IInitiativeTrackerService>, IInitiativeTrackerService {
        
        public InitiativeTrackerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int RegisterTracker(string password) {
            return WithoutSynchronizationContext(() => base.Channel.RegisterTracker(password));
        }
        
        public void UpdateTracker(int trackerId, string password, byte[] data) {
            WithoutSynchronizationContext(() => { base.Channel.UpdateTracker(trackerId, password, data); return 0; });
        }
        
        // Under Mono the HTTP channel may finish a call through the caller's SynchronizationContext;
        // the form's thread waits in that call, so its WinForms context is set aside meanwhile.
        private static T WithoutSynchronizationContext<T>(System.Func<T> call) {
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try {
                return call();
            }
            finally {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
