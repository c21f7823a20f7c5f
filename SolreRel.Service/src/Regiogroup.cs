/*
 * Maps rows of dbo.Regiogroup to tracked, DataContract-serializable objects, using the same
 * change-notification pattern as City. Its Cities collection is the other end of City.Regiogroup1:
 * adding or removing a city runs callbacks that set or clear that city's parent reference, which
 * copies regiogroup1 into the city's Regiogroup column. A separate Employee reference writes its
 * employee's Regiogroup value into regiogroup1. The serializing flag again lets an unloaded Cities
 * set be left out of serialized output.
 */
namespace SolreRel.Service {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;		
    using System.Runtime.Serialization;

	
	[System.Data.Linq.Mapping.TableAttribute(Name="dbo.Regiogroup")]
	[DataContract]
	public partial class Regiogroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name arguments for every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _regiogroup1;
		
		private string _descr;
		
		private string _custcent;
		
		/// <summary>
		/// Created in Initialize with callbacks that keep each city's Regiogroup1 reference
		/// pointing at this group.
		/// </summary>
		private EntitySet<City> _Cities;
		
		private EntityRef<Employee> _Employee;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void Onregiogroup1Changing(int value);
    partial void Onregiogroup1Changed();
    partial void OndescrChanging(string value);
    partial void OndescrChanged();
    partial void OncustcentChanging(string value);
    partial void OncustcentChanged();
    #endregion
		
		public Regiogroup()
		{
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="regiogroup", Storage="_regiogroup1", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int regiogroup1
		{
			get
			{
				return this._regiogroup1;
			}
			set
			{
				// Primary key; the Employee setter also overwrites it through the field, without
				// raising these events.
				if ((this._regiogroup1 != value))
				{
					this.Onregiogroup1Changing(value);
					this.SendPropertyChanging();
					this._regiogroup1 = value;
					this.SendPropertyChanged("regiogroup1");
					this.Onregiogroup1Changed();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descr", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string descr
		{
			get
			{
				return this._descr;
			}
			set
			{
				// Value comparison, so equal strings raise no events.
				if ((this._descr != value))
				{
					this.OndescrChanging(value);
					this.SendPropertyChanging();
					this._descr = value;
					this.SendPropertyChanged("descr");
					this.OndescrChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_custcent", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string custcent
		{
			get
			{
				return this._custcent;
			}
			set
			{
				if ((this._custcent != value))
				{
					this.OncustcentChanging(value);
					this.SendPropertyChanging();
					this._custcent = value;
					this.SendPropertyChanged("custcent");
					this.OncustcentChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Regiogroup_City", Storage="_Cities", ThisKey="regiogroup1", OtherKey="Regiogroup")]
		public EntitySet<City> Cities
		{
			get
			{
				// During serialization an unloaded set yields null and, with
				// EmitDefaultValue=false, is omitted instead of being loaded.
				if ((this.serializing && (this._Cities.HasLoadedOrAssignedValues == false)))
					return null;
				return this._Cities;
			}
			set
			{
				// Assign runs detach for removed cities and attach for added ones.
				this._Cities.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Employee_Regiogroup", Storage="_Employee", ThisKey="regiogroup1", OtherKey="Regiogroup", IsForeignKey=true)]
		public Employee Employee
		{
			get
			{
				return this._Employee.Entity;
			}
			set
			{
				Employee previousValue = this._Employee.Entity;
				// Also runs on an equal value when nothing was loaded yet, so the first assignment
				// is always recorded.
				if (((previousValue != value) 
							|| (this._Employee.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Employee.Entity = null;
						// Employee.Regiogroups is treated as a single reference: cleared on the
						// old employee and set to this on the new one.
						previousValue.Regiogroups = null;
					}
					this._Employee.Entity = value;
					if ((value != null))
					{
						value.Regiogroups = this;
						// Key copied from the employee, e.g. Regiogroup = 3 makes regiogroup1 3;
						// clearing to null sets it to 0.
						this._regiogroup1 = value.Regiogroup;
					}
					else
					{
						this._regiogroup1 = default(int);
					}
					this.SendPropertyChanged("Employee");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Listeners are told a change is coming but not which property.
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
		/// Attach callback: City.Regiogroup1's setter then adds nothing more, since Add already
		/// placed the city here, and copies regiogroup1 into the city's key.
		/// </summary>
		private void attach_Cities(City entity)
		{
			this.SendPropertyChanging();
			entity.Regiogroup1 = this;
		}
		
		/// <summary>
		/// Detach callback: clearing the city's reference also resets its Regiogroup column to 0.
		/// </summary>
		private void detach_Cities(City entity)
		{
			this.SendPropertyChanging();
			entity.Regiogroup1 = null;
		}
		
		private void Initialize()
		{
			// Also run by OnDeserializing, because the serializer skips the constructor and Cities
			// would otherwise be null.
			this._Cities = new EntitySet<City>(new Action<City>(this.attach_Cities), new Action<City>(this.detach_Cities));
			this._Employee = default(EntityRef<Employee>);
			OnCreated();
		}
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; read by the Cities getter.
		/// </summary>
		private bool serializing;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnDeserializing()]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [OnSerializing()]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [OnSerialized()]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
}
