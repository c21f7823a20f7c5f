/*
 * Declares the operations the service calls on a connected client over a duplex WCF channel. All
 * but two are one-way, so the service sends them without waiting for the client to handle them.
 * OnGetAssignmentsFinished and GetUserId are request-reply, so the service's call waits until the
 * client returns.
 */
namespace SolreRel.Service {
    using System.ServiceModel;

	public interface IAPlanCallback
	{
		[OperationContract(IsOneWay = true)]
		void OnUserUpdated(string usr, string name, int inactiveMin);

		[OperationContract(IsOneWay = true)]
		void OnUserRemoved(string usr);

		[OperationContract(IsOneWay = true)]
		void OnGetCustomerFinished(System.Collections.ObjectModel.ObservableCollection<CustIBaseView> cust);

		[OperationContract]
		void OnGetAssignmentsFinished(System.Collections.ObjectModel.ObservableCollection<AssignmentIBaseView> assignments);

		[OperationContract(IsOneWay = true)]
		void OnGetEmployeesFinished(System.Collections.ObjectModel.ObservableCollection<Employee> employees, Regiogroup[] regiogroups);

		[OperationContract(IsOneWay = true)]
		void OnAssignmentUpdate(AssignmentDistr a);

		[OperationContract(IsOneWay = true)]
		void OnCreateAssignmentCallback(AssignmentIBaseView a, bool panToAssignment);

		[OperationContract(IsOneWay = true)]
		void OnOpenFailureUpdate(System.Collections.ObjectModel.ObservableCollection<CustIBaseView> failures);

		[OperationContract(IsOneWay = true)]
		void OnHeatmapUpdate(SolreRel.ViewModel.HeatMapViewModel[] hm);

		[OperationContract(IsOneWay = true)]
		void OnRouteplanFinished();

		[OperationContract(IsOneWay = true)]
		void OnMessageUpdate(Message[] msg);

		[OperationContract(IsOneWay = true)]
        void OnUndoRedo(AssignmentUndoRedo a);

        [OperationContract(IsOneWay = true)]
        void UndoRedoAvailable(bool undo, bool redo);

        /// <summary>
        /// The return value travels back to the service, making this the only operation here that
        /// yields data from the client.
        /// </summary>
        [OperationContract]
		string GetUserId();
	}
}
