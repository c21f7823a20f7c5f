/*
 * Defines the operations a client calls on the planning service, paired with IAPlanCallback
 * through CallbackContract so the service can call the client back on the same duplex session.
 * Most operations are one-way: the client gets no return value, does not wait for the work to
 * finish and sees no fault it throws. Any outcome of those must reach the client another way, such
 * as the callback. GetUserList, GetOpenCustomers, GetOpenCustomersDetail, GetCity and Test are
 * request-reply and block the caller until the service answers.
 */
namespace SolreRel.Service {
    using System;
    using System.ServiceModel;

	[ServiceContract(CallbackContract = typeof(IAPlanCallback))]
	public interface IAPlanService
	{
        [OperationContract(IsOneWay = true)]
		void Subscribe(string usr);

		[OperationContract(IsOneWay=true)]
		void Unsubscribe(string usr);

		[OperationContract]
		Employee[] GetUserList();

		[OperationContract(IsOneWay = true)]
		void GetCustomer(string text);

		[OperationContract(IsOneWay = true)]
		void GetCustomerByIBase(long ibase);

		[OperationContract(IsOneWay = true)]
		void UpdateIBase(CustIBaseView data);

		[OperationContract(IsOneWay = true)]
		void GetAssignments(DateTime from, DateTime to);

		[OperationContract(IsOneWay = true)]
		void DistributeAssignment(AssignmentDistr a, string originUser);

		[OperationContract(IsOneWay = true)]
		void UpdateAssignment(Assignment aInp);

		[OperationContract(IsOneWay = true)]
		void InsertAssignment(Assignment a);

		[OperationContract(IsOneWay=true)]
		void CreateAssignment(CustIBaseView cust, DateTime minDate, DateTime maxDate, TimeSpan timeFrom, TimeSpan timeTo);

		[OperationContract(IsOneWay=true)]
		void CreateRoutePlan(SolreRel.ViewModel.HeatMapViewModel[] cust, DateTime StartDate, DateTime EndDate, TimeSpan beginTime, TimeSpan endTime);

		[OperationContract(IsOneWay = true)]
		void AcknowledgeRoutePlan(bool ack);

		[OperationContract(IsOneWay = true)]
		void RemoveAssignment(Assignment a);

		[OperationContract(IsOneWay = true)]
		void GetEmployees();

		[OperationContract(IsOneWay = true)]
		void CreateOpenFailure(long ibase);

		[OperationContract(IsOneWay = true)]
		void GetOpenFailures();

		[OperationContract(IsOneWay = true)]
		void RemoveOpenFailure(long ibase);

        [OperationContract(IsOneWay = true)]
        void UpdateMessage(Message msg);

        [OperationContract(IsOneWay = true)]
        void InsertMessage(Message msg);

        [OperationContract(IsOneWay = true)]
        void DeleteMessage(Message msg);

        [OperationContract(IsOneWay = true)]
        void UndoRedo(bool undo);

		[OperationContract]
		SolreRel.ViewModel.HeatMapViewModel[] GetOpenCustomers();

		[OperationContract]
		SolreRel.ViewModel.HeatMapViewModel GetOpenCustomersDetail(SolreRel.ViewModel.HeatMapViewModel h);

		[OperationContract]
		City GetCity(long citynr);

        /// <summary>
        /// Although it returns void, it is not one-way, so the caller still waits for the service
        /// to finish and receives any fault.
        /// </summary>
        [OperationContract]
		void Test();
	}
}
