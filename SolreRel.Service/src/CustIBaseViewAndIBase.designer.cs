namespace SolreRel.Service {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CustIBaseView")]
	[DataContract()]
	public class CustIBaseView : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Nr;
		
		private string _Name;
		
		private System.Nullable<int> _Post_code;
		
		private string _City;
		
		private string _Street;
		
		private string _HNr;
		
		private long _Ibase;
		
		private System.Nullable<int> _IBasePostCode;
		
		private int _IBaseCityNr;
		
		private string _IBaseCity;
		
		private string _IBaseStreet;
		
		private string _IBaseHNr;
		
		private System.Nullable<System.DateTime> _nextMaint;
		
		private double _lat;
		
		private double _lon;

		private string _Phone;

		private string _Info;

		private EntitySet<Installation> _Installations;
		
		private EntitySet<Assignment> _Assignments;
		
		private EntityRef<IBase> _IBase1;

		private bool serializing = false;

		public CustIBaseView()
		{
			this.Initialize();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nr", DbType="Int NOT NULL", IsPrimaryKey=true)]
		[DataMember(Order=1)]
		public int Nr
		{
			get
			{
				return this._Nr;
			}
			set
			{
				if ((this._Nr != value))
				{
					this.SendPropertyChanging();
					this._Nr = value;
					this.SendPropertyChanged("Nr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[DataMember(Order=2)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Post_code", DbType="Int")]
		[DataMember(Order=3)]
		public System.Nullable<int> Post_code
		{
			get
			{
				return this._Post_code;
			}
			set
			{
				if ((this._Post_code != value))
				{
					this.SendPropertyChanging();
					this._Post_code = value;
					this.SendPropertyChanged("Post_code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="NVarChar(255)")]
		[DataMember(Order=4)]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Street", DbType="NVarChar(255)")]
		[DataMember(Order=5)]
		public string Street
		{
			get
			{
				return this._Street;
			}
			set
			{
				if ((this._Street != value))
				{
					this.SendPropertyChanging();
					this._Street = value;
					this.SendPropertyChanged("Street");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HNr", DbType="NVarChar(255)")]
		[DataMember(Order=6)]
		public string HNr
		{
			get
			{
				return this._HNr;
			}
			set
			{
				if ((this._HNr != value))
				{
					this.SendPropertyChanging();
					this._HNr = value;
					this.SendPropertyChanged("HNr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ibase", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		[DataMember(Order = 7)]
		public long Ibase
		{
			get
			{
				return this._Ibase;
			}
			set
			{
				if ((this._Ibase != value))
				{
					if (this._IBase1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Ibase = value;
					this.SendPropertyChanged("Ibase");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IBasePostCode", DbType="Int")]
		[DataMember(Order=8)]
		public System.Nullable<int> IBasePostCode
		{
			get
			{
				return this._IBasePostCode;
			}
			set
			{
				if ((this._IBasePostCode != value))
				{
					this.SendPropertyChanging();
					this._IBasePostCode = value;
					this.SendPropertyChanged("IBasePostCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IBaseCityNr", DbType="Int NOT NULL")]
		[DataMember(Order=9)]
		public int IBaseCityNr
		{
			get
			{
				return this._IBaseCityNr;
			}
			set
			{
				if ((this._IBaseCityNr != value))
				{
					this.SendPropertyChanging();
					this._IBaseCityNr = value;
					this.SendPropertyChanged("IBaseCityNr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IBaseCity", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		[DataMember(Order=10)]
		public string IBaseCity
		{
			get
			{
				return this._IBaseCity;
			}
			set
			{
				if ((this._IBaseCity != value))
				{
					this.SendPropertyChanging();
					this._IBaseCity = value;
					this.SendPropertyChanged("IBaseCity");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IBaseStreet", DbType="NVarChar(255)")]
		[DataMember(Order=11)]
		public string IBaseStreet
		{
			get
			{
				return this._IBaseStreet;
			}
			set
			{
				if ((this._IBaseStreet != value))
				{
					this.SendPropertyChanging();
					this._IBaseStreet = value;
					this.SendPropertyChanged("IBaseStreet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IBaseHNr", DbType="NVarChar(255)")]
		[DataMember(Order=12)]
		public string IBaseHNr
		{
			get
			{
				return this._IBaseHNr;
			}
			set
			{
				if ((this._IBaseHNr != value))
				{
					this.SendPropertyChanging();
					this._IBaseHNr = value;
					this.SendPropertyChanged("IBaseHNr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nextMaint", DbType="DateTime")]
		[DataMember(Order=13)]
		public System.Nullable<System.DateTime> nextMaint
		{
			get
			{
				return this._nextMaint;
			}
			set
			{
				if ((this._nextMaint != value))
				{
					this.SendPropertyChanging();
					this._nextMaint = value;
					this.SendPropertyChanged("nextMaint");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lat", DbType="Float NOT NULL")]
		[DataMember(Order=14)]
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
		[DataMember(Order=15)]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone", DbType="VarChar(255)")]
		[DataMember(Order=16)]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				if ((this._Phone != value))
				{
					this.SendPropertyChanging();
					this._Phone = value;
					this.SendPropertyChanged("Phone");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Info", DbType="VarChar(255)")]
		[DataMember(Order = 17)]
		public string Info
		{
			get
			{
				return this._Info;
			}
			set
			{
				if ((this._Info != value))
				{
					this.SendPropertyChanging();
					this._Info = value;
					this.SendPropertyChanged("Info");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustIBaseView_Installation", Storage="_Installations", ThisKey="Ibase", OtherKey="Ibase")]
		[DataMember(Order=18, EmitDefaultValue=false)]
		public EntitySet<Installation> Installations
		{
			get
			{
				if (this.serializing && !this._Installations.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._Installations;
			}
			set
			{
				this._Installations.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustIBaseView_Assignment", Storage="_Assignments", ThisKey="Ibase", OtherKey="IBase")]
		[DataMember(Order = 19, EmitDefaultValue=false)]
		public EntitySet<Assignment> Assignments
		{
			get
			{
				if (this.serializing && !this._Assignments.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._Assignments;
			}
			set
			{
				this._Assignments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="IBase_CustIBaseView", Storage="_IBase1", ThisKey="Ibase", OtherKey="Ibase1", IsForeignKey=true)]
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
						previousValue.CustIBaseViews.Remove(this);
					}
					this._IBase1.Entity = value;
					if ((value != null))
					{
						value.CustIBaseViews.Add(this);
						this._Ibase = value.Ibase1;
					}
					else
					{
						this._Ibase = default(long);
					}
					this.SendPropertyChanged("IBase1");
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
		
		private void attach_Installations(Installation entity)
		{
			this.SendPropertyChanging();
			entity.CustIBaseView = this;
		}
		
		private void detach_Installations(Installation entity)
		{
			this.SendPropertyChanging();
			entity.CustIBaseView = null;
		}
		
		private void attach_Assignments(Assignment entity)
		{
			this.SendPropertyChanging();
			entity.CustIBaseView = this;
		}
		
		private void detach_Assignments(Assignment entity)
		{
			this.SendPropertyChanging();
			entity.CustIBaseView = null;
		}

		private void Initialize()
		{
			this._Installations = new EntitySet<Installation>(new Action<Installation>(this.attach_Installations), new Action<Installation>(this.detach_Installations));
			this._Assignments = new EntitySet<Assignment>(new Action<Assignment>(this.attach_Assignments), new Action<Assignment>(this.detach_Assignments));
			this._IBase1 = default(EntityRef<IBase>);
		}
		
		[OnDeserializing]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}
		
		[OnSerializing]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}
		
		[OnSerialized]
		[global::System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.IBase")]
	[DataContract()]
	public class IBase : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _Ibase1;
		
		private System.Nullable<int> _Post_code;
		
		private int _City;
		
		private string _Street;
		
		private string _HNr;
		
		private int _Customer;
		
		private System.Nullable<System.DateTime> _nextMaint;

		private string _Phone;

		private string _Info;
		
		private EntitySet<CustIBaseView> _CustIBaseViews;
		
		private EntitySet<Assignment> _Assignments;
		
		private EntityRef<Customer> _Customer1;
		
		private EntityRef<City> _City1;

		private bool serializing = false;

		public IBase()
		{
			this.Initialize();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Ibase", Storage="_Ibase1", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		[DataMember(Order = 1)]
		public long Ibase1
		{
			get
			{
				return this._Ibase1;
			}
			set
			{
				if ((this._Ibase1 != value))
				{
					this.SendPropertyChanging();
					this._Ibase1 = value;
					this.SendPropertyChanged("Ibase1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Post_code", DbType="Int")]
		[DataMember(Order=2)]
		public System.Nullable<int> Post_code
		{
			get
			{
				return this._Post_code;
			}
			set
			{
				if ((this._Post_code != value))
				{
					this.SendPropertyChanging();
					this._Post_code = value;
					this.SendPropertyChanged("Post_code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="Int NOT NULL")]
		[DataMember(Order=3)]
		public int City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					if (this._City1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Street", DbType="NVarChar(255)")]
		[DataMember(Order=4)]
		public string Street
		{
			get
			{
				return this._Street;
			}
			set
			{
				if ((this._Street != value))
				{
					this.SendPropertyChanging();
					this._Street = value;
					this.SendPropertyChanged("Street");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HNr", DbType="NVarChar(255)")]
		[DataMember(Order=5)]
		public string HNr
		{
			get
			{
				return this._HNr;
			}
			set
			{
				if ((this._HNr != value))
				{
					this.SendPropertyChanging();
					this._HNr = value;
					this.SendPropertyChanged("HNr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Customer", DbType="Int NOT NULL")]
		[DataMember(Order=6)]
		public int Customer
		{
			get
			{
				return this._Customer;
			}
			set
			{
				if ((this._Customer != value))
				{
					if (this._Customer1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Customer = value;
					this.SendPropertyChanged("Customer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nextMaint", DbType="DateTime")]
		[DataMember(Order=7)]
		public System.Nullable<System.DateTime> nextMaint
		{
			get
			{
				return this._nextMaint;
			}
			set
			{
				if ((this._nextMaint != value))
				{
					this.SendPropertyChanging();
					this._nextMaint = value;
					this.SendPropertyChanged("nextMaint");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone", DbType="VarChar(255)")]
		[DataMember(Order=8)]
		public string Phone
		{
			get
			{
				return this._Phone;
			}
			set
			{
				if ((this._Phone != value))
				{
					this.SendPropertyChanging();
					this._Phone = value;
					this.SendPropertyChanged("Phone");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Info", DbType="VarChar(255)")]
		[DataMember(Order = 9)]
		public string Info
		{
			get
			{
				return this._Info;
			}
			set
			{
				if ((this._Info != value))
				{
					this.SendPropertyChanging();
					this._Info = value;
					this.SendPropertyChanged("Info");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="IBase_CustIBaseView", Storage="_CustIBaseViews", ThisKey="Ibase1", OtherKey="Ibase")]
		[DataMember(Order=10, EmitDefaultValue=false)]
		public EntitySet<CustIBaseView> CustIBaseViews
		{
			get
			{
				if (this.serializing && !this._CustIBaseViews.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._CustIBaseViews;
			}
			set
			{
				this._CustIBaseViews.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="IBase_Assignment", Storage="_Assignments", ThisKey="Ibase1", OtherKey="IBase")]
		[DataMember(Order = 11, EmitDefaultValue=false)]
		public EntitySet<Assignment> Assignments
		{
			get
			{
				if (this.serializing && !this._Assignments.HasLoadedOrAssignedValues)
				{
					return null;
				}
				return this._Assignments;
			}
			set
			{
				this._Assignments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_IBase", Storage="_Customer1", ThisKey="Customer", OtherKey="Nr", IsForeignKey=true)]
		public Customer Customer1
		{
			get
			{
				return this._Customer1.Entity;
			}
			set
			{
				Customer previousValue = this._Customer1.Entity;
				if (((previousValue != value) 
							|| (this._Customer1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Customer1.Entity = null;
						previousValue.IBases.Remove(this);
					}
					this._Customer1.Entity = value;
					if ((value != null))
					{
						value.IBases.Add(this);
						this._Customer = value.Nr;
					}
					else
					{
						this._Customer = default(int);
					}
					this.SendPropertyChanged("Customer1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_IBase", Storage="_City1", ThisKey="City", OtherKey="ID", IsForeignKey=true)]
		public City City1
		{
			get
			{
				return this._City1.Entity;
			}
			set
			{
				City previousValue = this._City1.Entity;
				if (((previousValue != value) 
							|| (this._City1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._City1.Entity = null;
						previousValue.IBases.Remove(this);
					}
					this._City1.Entity = value;
					if ((value != null))
					{
						value.IBases.Add(this);
						this._City = value.ID;
					}
					else
					{
						this._City = default(int);
					}
					this.SendPropertyChanged("City1");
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
		
		private void attach_CustIBaseViews(CustIBaseView entity)
		{
			this.SendPropertyChanging();
			entity.IBase1 = this;
		}
		
		private void detach_CustIBaseViews(CustIBaseView entity)
		{
			this.SendPropertyChanging();
			entity.IBase1 = null;
		}
		
		private void attach_Assignments(Assignment entity)
		{
			this.SendPropertyChanging();
			entity.IBase1 = this;
		}
		
		private void detach_Assignments(Assignment entity)
		{
			this.SendPropertyChanging();
			entity.IBase1 = null;
		}

		private void Initialize()
		{
			this._CustIBaseViews = new EntitySet<CustIBaseView>(new Action<CustIBaseView>(this.attach_CustIBaseViews), new Action<CustIBaseView>(this.detach_CustIBaseViews));
			this._Assignments = new EntitySet<Assignment>(new Action<Assignment>(this.attach_Assignments), new Action<Assignment>(this.detach_Assignments));
			this._Customer1 = default(EntityRef<Customer>);
			this._City1 = default(EntityRef<City>);
		}
		
		[OnDeserializing]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}
		
		[OnSerializing]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}
		
		[OnSerialized]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}
	}
}
#pragma warning restore 1591
