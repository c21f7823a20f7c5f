using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SolreRel.Service
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Regiogroup")]
	[DataContract]
	public class Regiogroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _regiogroup1;
		
		private string _descr;
		
		private string _custcent;
		
		private EntitySet<City> _Cities;
		
		private EntityRef<Employee> _Employee;
		
		private bool serializing;

		public Regiogroup()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="regiogroup", Storage="_regiogroup1", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[DataMember(Order=1)]
		public int regiogroup1
		{
			get
			{
				return this._regiogroup1;
			}
			set
			{
				if ((this._regiogroup1 != value))
				{
					this.SendPropertyChanging();
					this._regiogroup1 = value;
					this.SendPropertyChanged("regiogroup1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descr", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DataMember(Order=2)]
		public string descr
		{
			get
			{
				return this._descr;
			}
			set
			{
				if ((this._descr != value))
				{
					this.SendPropertyChanging();
					this._descr = value;
					this.SendPropertyChanged("descr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_custcent", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		[DataMember(Order=3)]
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
					this.SendPropertyChanging();
					this._custcent = value;
					this.SendPropertyChanged("custcent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Regiogroup_City", Storage="_Cities", ThisKey="regiogroup1", OtherKey="Regiogroup")]
		[DataMember(Order=4, EmitDefaultValue=false)]
		public EntitySet<City> Cities
		{
			get
			{
				if (serializing && !_Cities.HasLoadedOrAssignedValues)
					return null;
				return this._Cities;
			}
			set
			{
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
				if (((previousValue != value) 
							|| (this._Employee.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Employee.Entity = null;
						previousValue.Regiogroups = null;
					}
					this._Employee.Entity = value;
					if ((value != null))
					{
						value.Regiogroups = this;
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

		private void attach_Cities(City entity)
		{
			this.SendPropertyChanging();
			entity.Regiogroup1 = this;
		}
		
		private void detach_Cities(City entity)
		{
			this.SendPropertyChanging();
			entity.Regiogroup1 = null;
		}

		private void Initialize()
		{
			this._Cities = new EntitySet<City>(new Action<City>(this.attach_Cities), new Action<City>(this.detach_Cities));
			this._Employee = default(EntityRef<Employee>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}

		[global::System.Runtime.Serialization.OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.City")]
	[DataContract]
	public class City : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _City1;
		
		private double _lat;
		
		private double _lon;
		
		private int _Regiogroup;
		
		private EntitySet<Employee> _Employees;
		
		private EntitySet<IBase> _IBases;
		
		private EntityRef<Regiogroup> _Regiogroup1;
		
		private EntityRef<Employee> _Employee;

		private bool serializing;

		public City()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[DataMember(Order=1)]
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
					if (this._Employee.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City1", Name="City", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[DataMember(Order=2)]
		public string City1
		{
			get
			{
				return this._City1;
			}
			set
			{
				if ((this._City1 != value))
				{
					this.SendPropertyChanging();
					this._City1 = value;
					this.SendPropertyChanged("City1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lat", DbType="Float NOT NULL")]
		[DataMember(Order=3)]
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
					this.SendPropertyChanging();
					this._lat = value;
					this.SendPropertyChanged("lat");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lon", DbType="Float NOT NULL")]
		[DataMember(Order=4)]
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
					this.SendPropertyChanging();
					this._lon = value;
					this.SendPropertyChanged("lon");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Regiogroup", DbType="Int NOT NULL")]
		[DataMember(Order=5)]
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
					if (this._Regiogroup1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Regiogroup = value;
					this.SendPropertyChanged("Regiogroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_Employee", Storage="_Employees", ThisKey="ID", OtherKey="city")]
		[DataMember(Order=6, EmitDefaultValue=false)]
		public EntitySet<Employee> Employees
		{
			get
			{
				if (serializing && !_Employees.HasLoadedOrAssignedValues)
					return null;
				return this._Employees;
			}
			set
			{
				this._Employees.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_IBase", Storage="_IBases", ThisKey="ID", OtherKey="City")]
		[DataMember(Order=7, EmitDefaultValue=false)]
		public EntitySet<IBase> IBases
		{
			get
			{
				if (serializing && !_IBases.HasLoadedOrAssignedValues)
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
				if (((previousValue != value) 
							|| (this._Regiogroup1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Regiogroup1.Entity = null;
						previousValue.Cities.Remove(this);
					}
					this._Regiogroup1.Entity = value;
					if ((value != null))
					{
						value.Cities.Add(this);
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
						previousValue.Cities = null;
					}
					this._Employee.Entity = value;
					if ((value != null))
					{
						value.Cities = this;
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

		private void attach_Employees(Employee entity)
		{
			this.SendPropertyChanging();
			entity.City1 = this;
		}
		
		private void detach_Employees(Employee entity)
		{
			this.SendPropertyChanging();
			entity.City1 = null;
		}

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

		private void Initialize()
		{
			this._Employees = new EntitySet<Employee>(new Action<Employee>(this.attach_Employees), new Action<Employee>(this.detach_Employees));
			this._IBases = new EntitySet<IBase>(new Action<IBase>(this.attach_IBases), new Action<IBase>(this.detach_IBases));
			this._Regiogroup1 = default(EntityRef<Regiogroup>);
			this._Employee = default(EntityRef<Employee>);
		}

		[global::System.Runtime.Serialization.OnDeserializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}

		[global::System.Runtime.Serialization.OnSerializing]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}

		[global::System.Runtime.Serialization.OnSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}
	}
}
#pragma warning restore 1591
