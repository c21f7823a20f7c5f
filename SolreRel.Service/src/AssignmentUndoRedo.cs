/*
 * Maps rows of the dbo.AssignmentUndoRedo table to a LINQ to SQL entity that can also be sent over
 * WCF as a data contract. It also defines three enums with int values for assignment actions,
 * types and states. Each property setter does nothing when the new value equals the stored one.
 * Otherwise it raises PropertyChanging, writes the backing field, then raises PropertyChanged with
 * the property name. Initialize runs both from the constructor and from OnDeserializing, because
 * data contract deserialization does not call the constructor.
 */
namespace SolreRel.Service
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;

	/// <summary>
	/// Row identity is the pair ActionUser plus ActionDate, the only two columns marked
	/// IsPrimaryKey, so a second row with the same user and the same ActionDate would clash on that
	/// key. The DataMember Order numbers fix the order of members in the serialized form.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute()]
	[Table(Name="dbo.AssignmentUndoRedo")]
	public class AssignmentUndoRedo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance is passed for every PropertyChanging event, so a handler gets the
		/// same arguments whichever property is about to change, and nothing is allocated per
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _ActionUser;
		
		private System.DateTime _ActionDate;
		
		private int _Action;
		
		private bool _Undo;
		
		private long _Id;
		
		private System.DateTime _FromDate;
		
		private System.DateTime _ToDate;
		
		private System.Nullable<long> _IBase;
		
		/// <summary>
		/// The column keeps its stored spelling, Emplyoee; the Column attribute names it.
		/// </summary>
		private string _Employee;
		
		private short _Type;
		
		private bool _Fix;

		private int _State;
		
		public AssignmentUndoRedo()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[Column(Storage="_ActionUser", DbType="VarChar(50) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ActionUser
		{
			get
			{
				return this._ActionUser;
			}
			set
			{
				// Strings compare by value here, so assigning an equal string raises no events and
				// nothing is marked as changed.
				if ((this._ActionUser != value))
				{
					// PropertyChanging is raised before the write so that a LINQ to SQL
					// DataContext tracking this entity can copy its original values before they
					// change. Every setter uses this same order.
					this.SendPropertyChanging();
					this._ActionUser = value;
					this.SendPropertyChanged("ActionUser");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[Column(Storage="_ActionDate", DbType="DateTime NOT NULL", IsPrimaryKey=true)]
		public System.DateTime ActionDate
		{
			get
			{
				return this._ActionDate;
			}
			set
			{
				if ((this._ActionDate != value))
				{
					this.SendPropertyChanging();
					this._ActionDate = value;
					this.SendPropertyChanged("ActionDate");
				}
			}
		}
		

		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[Column(Storage="_Action", DbType="Int NOT NULL")]
		public int Action
		{
			get
			{
				return this._Action;
			}
			set
			{
				if ((this._Action != value))
				{
					this.SendPropertyChanging();
					this._Action = value;
					this.SendPropertyChanged("Action");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[Column(Storage="_Undo", DbType="Bit NOT NULL")]
		public bool Undo
		{
			get
			{
				return this._Undo;
			}
			set
			{
				if ((this._Undo != value))
				{
					this.SendPropertyChanging();
					this._Undo = value;
					this.SendPropertyChanged("Undo");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[Column(Storage="_Id", DbType="BigInt NOT NULL")]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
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
		
		/// <summary>
		/// The only nullable column besides Employee. A null IBase is sent and stored as SQL NULL.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		[Column(Storage="_IBase", DbType="BigInt")]
		public System.Nullable<long> IBase
		{
			get
			{
				return this._IBase;
			}
			set
			{
				// The lifted comparison treats two nulls as equal and null against a value as
				// unequal: null to 5 raises both events, while null to null raises none.
				if ((this._IBase != value))
				{
					this.SendPropertyChanging();
					this._IBase = value;
					this.SendPropertyChanged("IBase");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		[Column(Name="Emplyoee", Storage="_Employee", DbType="VarChar(50)")]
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
					this.SendPropertyChanging();
					this._Employee = value;
					this.SendPropertyChanged("Employee");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		[Column(Storage="_Fix", DbType="Bit NOT NULL")]
		public bool Fix
		{
			get
			{
				return this._Fix;
			}
			set
			{
				if ((this._Fix != value))
				{
					this.SendPropertyChanging();
					this._Fix = value;
					this.SendPropertyChanged("Fix");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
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

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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

		/// <summary>
		/// The serializer calls this before member values are read, in place of the constructor it
		/// skips. EditorBrowsable Never hides it from IntelliSense.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(global::System.Runtime.Serialization.StreamingContext context)
		{
			this.Initialize();
		}
		
		private void Initialize()
		{
		}
	}

	/// <summary>
	/// Values start at 1, so an int of 0 cast to this enum matches no named member.
	/// </summary>
	public enum AssignmentAction : int{
		Insert = 1,
		Update = 2,
		Delete = 3
	}

	public enum AssignmentType {
		/// <summary>
		/// Only the first member has an explicit value and the rest count up from it, so failure is
		/// 2, help 3, text 4 and bar 5. Inserting a member in the middle would shift every later
		/// value.
		/// </summary>
		maintenance = 1,
		failure,
		help,
		text,
        bar
	}

	/// <summary>
	/// Done is the client's name for a proposal, which it shows faded until the plan is
	/// acknowledged; a dropped assignment is ToDo, the same as Open.
	/// </summary>
	public enum AssignmentState {
		Open = 1,
		proposal = 2,
		Informed =3,
		Finished =4,
		Done = proposal,
		ToDo = Open
	}
}
