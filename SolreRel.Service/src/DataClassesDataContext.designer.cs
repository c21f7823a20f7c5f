#pragma warning disable 1591

namespace SolreRel.Service
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Schedule")]
	public partial class DataClassesDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Declarations
    partial void OnCreated();
    #endregion
		
		public DataClassesDataContext() : 
				base(new global::SolreRel.Stubs.SqlServerStandInConnection(global::SolreRel.Service.Properties.Settings.Default.ScheduleConnectionString3), mappingSource)
		{
			OnCreated();
		}
		
		public DataClassesDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DataClassesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DataClassesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DataClassesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public System.Data.Linq.Table<Employee> Employees
		{
			get
			{
				return this.GetTable<Employee>();
			}
		}
		
		public System.Data.Linq.Table<Customer> Customers
		{
			get
			{
				return this.GetTable<Customer>();
			}
		}
		
		public System.Data.Linq.Table<Installation> Installations
		{
			get
			{
				return this.GetTable<Installation>();
			}
		}
		
		public System.Data.Linq.Table<Regiogroup> Regiogroups
		{
			get
			{
				return this.GetTable<Regiogroup>();
			}
		}
		
		public System.Data.Linq.Table<City> Cities
		{
			get
			{
				return this.GetTable<City>();
			}
		}
		
		public System.Data.Linq.Table<CustIBaseView> CustIBaseViews
		{
			get
			{
				return this.GetTable<CustIBaseView>();
			}
		}
		
		public System.Data.Linq.Table<IBase> IBases
		{
			get
			{
				return this.GetTable<IBase>();
			}
		}
		
		public System.Data.Linq.Table<AssignmentIBaseView> AssignmentIBaseViews
		{
			get
			{
				return this.GetTable<AssignmentIBaseView>();
			}
		}
		
		public System.Data.Linq.Table<Assignment> Assignments
		{
			get
			{
				return this.GetTable<Assignment>();
			}
		}
		
		public System.Data.Linq.Table<Message> Messages
		{
			get
			{
				return this.GetTable<Message>();
			}
		}
		
		public System.Data.Linq.Table<AssignmentUndoRedo> AssignmentUndoRedos
		{
			get
			{
				return this.GetTable<AssignmentUndoRedo>();
			}
		}
	}
}
#pragma warning restore 1591
