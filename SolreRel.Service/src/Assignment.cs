/*
 * Maps one row of dbo.Assignment for LINQ to SQL and for WCF data contracts. Each column setter
 * raises PropertyChanging before a real change and PropertyChanged after it, which is how the
 * DataContext's change tracker learns that the row is dirty. The two foreign key columns, Employee
 * and IBase, are paired with the references Employee1, CustIBaseView and IBase1. Setting a
 * reference writes its key and moves the assignment from the old parent's Assignments collection
 * to the new one. Setting a key by hand is refused once its reference has been loaded or assigned.
 * Initialize resets the references both on construction and before deserialization.
 */
namespace SolreRel.Service
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	/// <summary>
	/// LINQ to SQL entity for dbo.Assignment: one visit of a technician (Employee) at an installed
	/// base (IBase). Type holds an AssignmentType and State an AssignmentState value.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[Table(Name="dbo.Assignment")]
	public class Assignment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every changing notification. The empty name only signals that the entity is
		/// about to change, which is all the change tracker needs to copy its original values.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _Id;
		
		/// <summary>
		/// Foreign key matched against Employee.User. The Employee1 setter writes this field
		/// directly.
		/// </summary>
		private string _Employee;
		
		private System.DateTime _FromDate;
		
		private System.DateTime _ToDate;
		
		/// <summary>
		/// Key column for two associations at once: CustIBaseView, matching its Ibase, and IBase1,
		/// matching its Ibase1. Null means the assignment has no installed base.
		/// </summary>
		private System.Nullable<long> _IBase;
		
		private short _Type;
		
		private bool _fix;
		
		private int _State;
		
		/// <summary>
		/// EntityRef fields start with nothing loaded; the DataContext can fill them when Entity is
		/// first read.
		/// </summary>
		private EntityRef<Employee> _Employee1;
		
		private EntityRef<CustIBaseView> _CustIBaseView;
		
		private EntityRef<IBase> _IBase1;
		

		public Assignment()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[Column(Storage="_Id", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// Equal values return early, so assigning the same value again neither raises
				// events nor marks the row changed.
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[Column(Storage="_Employee", DbType="VarChar(10)")]
		public string Employee
		{
			get
			{
				return this._Employee;
			}
			set
			{
				if ((this._Employee != value))
				{
					// Once the Employee1 reference is loaded or set, the key may only change
					// through it; changing the raw key here would leave the key and the reference
					// naming different employees.
					if (this._Employee1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Employee = value;
					this.SendPropertyChanged("Employee");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[Column(Storage="_FromDate", DbType="DateTime NOT NULL")]
		public System.DateTime FromDate
		{
			get
			{
				return this._FromDate;
			}
			set
			{
				if ((this._FromDate != value))
				{
					this.SendPropertyChanging();
					this._FromDate = value;
					this.SendPropertyChanged("FromDate");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[Column(Storage="_ToDate", DbType="DateTime NOT NULL")]
		public System.DateTime ToDate
		{
			get
			{
				return this._ToDate;
			}
			set
			{
				if ((this._ToDate != value))
				{
					this.SendPropertyChanging();
					this._ToDate = value;
					this.SendPropertyChanged("ToDate");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[Column(Storage="_IBase", DbType="BigInt")]
		public System.Nullable<long> IBase
		{
			get
			{
				return this._IBase;
			}
			set
			{
				if ((this._IBase != value))
				{
					// Both references use this key, so either one being loaded or set blocks a
					// direct change.
					if (this._CustIBaseView.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					if (this._IBase1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IBase = value;
					this.SendPropertyChanged("IBase");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		[Column(Storage="_Type", DbType="SmallInt NOT NULL")]
		public short Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		[Column(Storage="_fix", DbType="Bit NOT NULL")]
		public bool fix
		{
			get
			{
				return this._fix;
			}
			set
			{
				if ((this._fix != value))
				{
					this.SendPropertyChanging();
					this._fix = value;
					this.SendPropertyChanged("fix");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		[Column(Storage="_State", DbType="Int NOT NULL")]
		public int State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
				}
			}
		}
		
		[Association(Name="Employee_Assignment", Storage="_Employee1", ThisKey="Employee", OtherKey="User", IsForeignKey=true)]
		public Employee Employee1
		{
			get
			{
				return this._Employee1.Entity;
			}
			set
			{
				Employee previousValue = this._Employee1.Entity;
				// The second test lets the setter run even for an unchanged value while the
				// reference is still untouched. For example, assigning null to a new Assignment
				// marks the reference as assigned and clears a key set earlier through Employee.
				if (((previousValue != value) 
							|| (this._Employee1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is emptied before the old employee's collection drops this
						// assignment, so anything the removal triggers sees no current employee.
						this._Employee1.Entity = null;
						previousValue.Assignments.Remove(this);
					}
					this._Employee1.Entity = value;
					if ((value != null))
					{
						value.Assignments.Add(this);
						// The key is copied into the field rather than through the Employee
						// setter, which would throw now that the reference holds a value.
						this._Employee = value.User;
					}
					else
					{
						// Clearing the reference also clears the key, so the row is saved with no
						// employee.
						this._Employee = default(string);
					}
					this.SendPropertyChanged("Employee1");
				}
			}
		}
		
		[Association(Name="CustIBaseView_Assignment", Storage="_CustIBaseView", ThisKey="IBase", OtherKey="Ibase", IsForeignKey=true)]
		public CustIBaseView CustIBaseView
		{
			get
			{
				return this._CustIBaseView.Entity;
			}
			set
			{
				CustIBaseView previousValue = this._CustIBaseView.Entity;
				if (((previousValue != value) 
							|| (this._CustIBaseView.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CustIBaseView.Entity = null;
						previousValue.Assignments.Remove(this);
					}
					this._CustIBaseView.Entity = value;
					if ((value != null))
					{
						value.Assignments.Add(this);
						// Only the shared key takes the view's Ibase; IBase1 is left as it is.
						this._IBase = value.Ibase;
					}
					else
					{
						this._IBase = default(Nullable<long>);
					}
					this.SendPropertyChanged("CustIBaseView");
				}
			}
		}
		
		[Association(Name="IBase_Assignment", Storage="_IBase1", ThisKey="IBase", OtherKey="Ibase1", IsForeignKey=true)]
		public IBase IBase1
		{
			get
			{
				return this._IBase1.Entity;
			}
			set
			{
				IBase previousValue = this._IBase1.Entity;
				if (((previousValue != value) 
							|| (this._IBase1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._IBase1.Entity = null;
						previousValue.Assignments.Remove(this);
					}
					this._IBase1.Entity = value;
					if ((value != null))
					{
						value.Assignments.Add(this);
						// Takes the key from IBase.Ibase1, the column this association matches,
						// and leaves CustIBaseView as it is.
						this._IBase = value.Ibase1;
					}
					else
					{
						this._IBase = default(Nullable<long>);
					}
					this.SendPropertyChanged("IBase1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Nothing is raised without subscribers; the field is still updated on an entity that no
		/// DataContext tracks.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
		
		private void Initialize()
		{
			// A default EntityRef has no entity and reports no loaded or assigned value, so the
			// key setters accept changes until a reference is set.
			this._Employee1 = default(EntityRef<Employee>);
			this._CustIBaseView = default(EntityRef<CustIBaseView>);
			this._IBase1 = default(EntityRef<IBase>);
		}
	}
}
