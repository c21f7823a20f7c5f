/*
 * Maps rows of the dbo.City table to objects that LINQ to SQL can track and that a DataContract
 * serializer can send. Each scalar column sits behind a setter that ignores equal values and
 * raises PropertyChanging before the store and PropertyChanged after it, so a change tracker sees
 * every edit. The two child collections and the two parent references keep both ends of each link
 * in step through attach and detach callbacks and back-pointer writes. Setting a reference also
 * copies its key into the matching column. A serializing flag, set and cleared by serialization
 * callbacks, lets unloaded collections be left out of the output.
 */
namespace SolreRel.Service {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;		
    using System.Runtime.Serialization;

	
	[System.Data.Linq.Mapping.TableAttribute(Name="dbo.City")]
	[DataContract]
	public partial class City : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty name is passed on every PropertyChanging raise, so no
		/// arguments are allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _City1;
		
		private double _lat;
		
		private double _lon;
		
		private int _Regiogroup;
		
		/// <summary>
		/// Created in Initialize with callbacks that set or clear each member's City1 back
		/// reference as it is added or removed.
		/// </summary>
		private EntitySet<Employee> _Employees;
		
		private EntitySet<IBase> _IBases;
		
		/// <summary>
		/// Parent reference whose key is mirrored in _Regiogroup; once it holds a loaded or
		/// assigned value, the Regiogroup setter refuses direct key changes.
		/// </summary>
		private EntityRef<Regiogroup> _Regiogroup1;
		
		private EntityRef<Employee> _Employee;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks; any that no other part of the class implements are removed at compile time
    /// together with their calls.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnIDChanging(int value);
    partial void OnIDChanged();
    partial void OnCityChanging(string value);
    partial void OnCityChanged();
    partial void OnlatChanging(double value);
    partial void OnlatChanged();
    partial void OnlonChanging(double value);
    partial void OnlonChanged();
    partial void OnRegiogroupChanging(int value);
    partial void OnRegiogroupChanged();
    #endregion
		
		public City()
		{
			// Shared with OnDeserializing, because the serializer does not run this constructor.
			this.Initialize();
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					// ID is also the key of the Employee link, so once that reference is loaded or
					// assigned, a direct change would disagree with it and is refused; change
					// Employee instead.
					if (this._Employee.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnIDChanging(value);
					// The changing event must fire before the store so a tracker can still read
					// the original value.
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="City", Storage="_City1", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string City1
		{
			get
			{
				return this._City1;
			}
			set
			{
				// Strings compare by value, so assigning an equal string raises no events.
				if ((this._City1 != value))
				{
					this.OnCityChanging(value);
					this.SendPropertyChanging();
					this._City1 = value;
					this.SendPropertyChanged("City1");
					this.OnCityChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lat", DbType="Float NOT NULL")]
		public double lat
		{
			get
			{
				return this._lat;
			}
			set
			{
				if ((this._lat != value))
				{
					this.OnlatChanging(value);
					this.SendPropertyChanging();
					this._lat = value;
					this.SendPropertyChanged("lat");
					this.OnlatChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lon", DbType="Float NOT NULL")]
		public double lon
		{
			get
			{
				return this._lon;
			}
			set
			{
				if ((this._lon != value))
				{
					this.OnlonChanging(value);
					this.SendPropertyChanging();
					this._lon = value;
					this.SendPropertyChanged("lon");
					this.OnlonChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Regiogroup", DbType="Int NOT NULL")]
		public int Regiogroup
		{
			get
			{
				return this._Regiogroup;
			}
			set
			{
				if ((this._Regiogroup != value))
				{
					// Same guard as ID: with the Regiogroup1 reference set, change the reference
					// rather than this key.
					if (this._Regiogroup1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnRegiogroupChanging(value);
					this.SendPropertyChanging();
					this._Regiogroup = value;
					this.SendPropertyChanged("Regiogroup");
					this.OnRegiogroupChanged();
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_Employee", Storage="_Employees", ThisKey="ID", OtherKey="city")]
		public EntitySet<Employee> Employees
		{
			get
			{
				// While serializing, a set that was never loaded or assigned yields null, and
				// EmitDefaultValue=false then leaves the member out, so the serializer does not
				// enumerate and load it.
				if ((this.serializing && (this._Employees.HasLoadedOrAssignedValues == false)))
					return null;
				return this._Employees;
			}
			set
			{
				// Assign replaces the contents, running the detach callback for removed members
				// and attach for added ones.
				this._Employees.Assign(value);
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7, EmitDefaultValue=false)]
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_IBase", Storage="_IBases", ThisKey="ID", OtherKey="City")]
		public EntitySet<IBase> IBases
		{
			get
			{
				if ((this.serializing && (this._IBases.HasLoadedOrAssignedValues == false)))
					return null;
				return this._IBases;
			}
			set
			{
				this._IBases.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Regiogroup_City", Storage="_Regiogroup1", ThisKey="Regiogroup", OtherKey="regiogroup1", IsForeignKey=true)]
		public Regiogroup Regiogroup1
		{
			get
			{
				return this._Regiogroup1.Entity;
			}
			set
			{
				Regiogroup previousValue = this._Regiogroup1.Entity;
				// Also runs when the value is equal but nothing was loaded yet, so the first
				// assignment is always recorded.
				if (((previousValue != value) 
							|| (this._Regiogroup1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The field is cleared before Remove, so the old parent's detach callback,
					// which sets this property to null, finds it already null and does nothing.
					if ((previousValue != null))
					{
						this._Regiogroup1.Entity = null;
						previousValue.Cities.Remove(this);
					}
					this._Regiogroup1.Entity = value;
					if ((value != null))
					{
						// Add runs the new parent's attach callback, which assigns this same value
						// back; since the field already holds it, that inner call does nothing.
						value.Cities.Add(this);
						// The field is written directly because the Regiogroup setter throws once
						// the reference is set; a parent with regiogroup1 = 7 gives Regiogroup 7,
						// and null gives 0.
						this._Regiogroup = value.regiogroup1;
					}
					else
					{
						this._Regiogroup = default(int);
					}
					this.SendPropertyChanged("Regiogroup1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Employee_City", Storage="_Employee", ThisKey="ID", OtherKey="city", IsForeignKey=true)]
		public Employee Employee
		{
			get
			{
				return this._Employee.Entity;
			}
			set
			{
				Employee previousValue = this._Employee.Entity;
				if (((previousValue != value) 
							|| (this._Employee.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Employee.Entity = null;
						// Employee.Cities is assigned as a single City reference here, cleared on
						// the old employee and set to this on the new one.
						previousValue.Cities = null;
					}
					this._Employee.Entity = value;
					if ((value != null))
					{
						value.Cities = this;
						// ID takes the employee's city value, e.g. city = 12 makes ID 12; null
						// resets ID to 0. The field is written directly because the ID setter
						// throws once _Employee holds a value.
						this._ID = value.city;
					}
					else
					{
						this._ID = default(int);
					}
					this.SendPropertyChanged("Employee");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Listeners learn that something will change but not which property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this carries the property name and allocates new arguments
		/// each time.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Attach callback for _Employees: points the added employee's City1 at this city.
		/// </summary>
		private void attach_Employees(Employee entity)
		{
			this.SendPropertyChanging();
			entity.City1 = this;
		}
		
		/// <summary>
		/// Detach callback for _Employees: clears the removed employee's City1.
		/// </summary>
		private void detach_Employees(Employee entity)
		{
			this.SendPropertyChanging();
			entity.City1 = null;
		}
		
		/// <summary>
		/// Attach callback for _IBases, same pattern as for employees.
		/// </summary>
		private void attach_IBases(IBase entity)
		{
			this.SendPropertyChanging();
			entity.City1 = this;
		}
		
		private void detach_IBases(IBase entity)
		{
			this.SendPropertyChanging();
			entity.City1 = null;
		}
		
		/// <summary>
		/// Builds both collections with their callbacks, resets both references to empty, then
		/// calls the OnCreated hook.
		/// </summary>
		private void Initialize()
		{
			this._Employees = new EntitySet<Employee>(new Action<Employee>(this.attach_Employees), new Action<Employee>(this.detach_Employees));
			this._IBases = new EntitySet<IBase>(new Action<IBase>(this.attach_IBases), new Action<IBase>(this.detach_IBases));
			this._Regiogroup1 = default(EntityRef<Regiogroup>);
			this._Employee = default(EntityRef<Employee>);
			OnCreated();
		}
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; read by the collection getters.
		/// </summary>
		private bool serializing;
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnDeserializing()]
        public void OnDeserializing(StreamingContext context)
        {
            // Without this the EntitySets would stay null after deserialization and the collection
            // getters and setters would fail.
            this.Initialize();
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnSerializing()]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnSerialized()]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }
	}
}
