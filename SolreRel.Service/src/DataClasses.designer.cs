namespace SolreRel.Service {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	
	
	[Table(Name="dbo.Employee")]
	[DataContract]
	public class Employee : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private string _User;
		
		private string _name;
		
		private int _city;
		
		private bool _technician;
		
		private int _Regiogroup;
		
		private EntityRef<Regiogroup> _Regiogroups;
		
		private EntityRef<City> _Cities;
		
		private EntitySet<Assignment> _Assignments;
		
		private EntityRef<City> _City1;

		private bool serializing;

		public Employee() {
			this.Initialize();
		}

		[Column(Name="[User]", Storage="_User", DbType="VarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true), DataMember(Order=1)]
		public string User {
			get {
				return this._User;
			}
			set {
				if ((this._User != value)) {
					this.SendPropertyChanging();
					this._User = value;
					this.SendPropertyChanged("User");
				}
			}
		}
		
		[Column(Storage="_name", DbType="VarChar(50) NOT NULL", CanBeNull=false), DataMember(Order=2)]
		public string name {
			get {
				return this._name;
			}
			set {
				if ((this._name != value)) {
					this.SendPropertyChanging();
					this._name = value;
					this.SendPropertyChanged("name");
				}
			}
		}
		
		[Column(Storage="_city", DbType="Int NOT NULL"), DataMember(Order=3)]
		public int city {
			get {
				return this._city;
			}
			set {
				if ((this._city != value)) {
					if (this._City1.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._city = value;
					this.SendPropertyChanged("city");
				}
			}
		}
		
		[Column(Storage="_technician", DbType="Bit NOT NULL"), DataMember(Order=4)]
		public bool technician {
			get {
				return this._technician;
			}
			set {
				if ((this._technician != value)) {
					this.SendPropertyChanging();
					this._technician = value;
					this.SendPropertyChanged("technician");
				}
			}
		}
		
		[Column(Storage="_Regiogroup", DbType="Int NOT NULL"), DataMember(Order=5)]
		public int Regiogroup {
			get {
				return this._Regiogroup;
			}
			set {
				if ((this._Regiogroup != value)) {
					this.SendPropertyChanging();
					this._Regiogroup = value;
					this.SendPropertyChanged("Regiogroup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Employee_Regiogroup", Storage="_Regiogroups", ThisKey="Regiogroup", OtherKey="regiogroup1", IsUnique=true, IsForeignKey=false), DataMember(Order=6, EmitDefaultValue=false)]
		public Regiogroup Regiogroups {
			get {
				if ((this.serializing && (this._Regiogroups.HasLoadedOrAssignedValue == false))) {
					return null;
				}
				return this._Regiogroups.Entity;
			}
			set {
				Regiogroup previousValue = this._Regiogroups.Entity;
				if (((previousValue != value) 
							|| (this._Regiogroups.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Regiogroups.Entity = null;
						previousValue.Employee = null;
					}
					this._Regiogroups.Entity = value;
					if ((value != null)) {
						value.Employee = this;
					}
					this.SendPropertyChanged("Regiogroups");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Employee_City", Storage="_Cities", ThisKey="city", OtherKey="ID", IsUnique=true, IsForeignKey=false), DataMember(Order=7, EmitDefaultValue=false)]
		public City Cities {
			get {
				if ((this.serializing && (this._Cities.HasLoadedOrAssignedValue == false))) {
					return null;
				}
				return this._Cities.Entity;
			}
			set {
				City previousValue = this._Cities.Entity;
				if (((previousValue != value) 
							|| (this._Cities.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Cities.Entity = null;
						previousValue.Employee = null;
					}
					this._Cities.Entity = value;
					if ((value != null)) {
						value.Employee = this;
					}
					this.SendPropertyChanged("Cities");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Employee_Assignment", Storage="_Assignments", ThisKey="User", OtherKey="Employee"), DataMember(Order=8, EmitDefaultValue=false)]
		public EntitySet<Assignment> Assignments {
			get {
				if ((this.serializing && (this._Assignments.HasLoadedOrAssignedValues == false))) {
					return null;
				}
				return this._Assignments;
			}
			set {
				this._Assignments.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="City_Employee", Storage="_City1", ThisKey="city", OtherKey="ID", IsForeignKey=true)]
		public City City1 {
			get {
				return this._City1.Entity;
			}
			set {
				City previousValue = this._City1.Entity;
				if (((previousValue != value) 
							|| (this._City1.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._City1.Entity = null;
						previousValue.Employees.Remove(this);
					}
					this._City1.Entity = value;
					if ((value != null)) {
						value.Employees.Add(this);
						this._city = value.ID;
					}
					else {
						this._city = default(int);
					}
					this.SendPropertyChanged("City1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_Assignments(Assignment entity) {
			this.SendPropertyChanging();
			entity.Employee1 = this;
		}

		private void detach_Assignments(Assignment entity) {
			this.SendPropertyChanging();
			entity.Employee1 = null;
		}

		private void Initialize() {
			this._Regiogroups = default(EntityRef<Regiogroup>);
			this._Cities = default(EntityRef<City>);
			this._Assignments = new EntitySet<Assignment>(new Action<Assignment>(this.attach_Assignments), new Action<Assignment>(this.detach_Assignments));
			this._City1 = default(EntityRef<City>);
		}

		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context) {
			this.Initialize();
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[global::System.Runtime.Serialization.OnSerializingAttribute()]
		public void OnSerializing(StreamingContext context) {
			this.serializing = true;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[global::System.Runtime.Serialization.OnSerializedAttribute()]
		public void OnSerialized(StreamingContext context) {
			this.serializing = false;
		}
	}

	[Table(Name="dbo.Customer")]
	[DataContract]
	public class Customer : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Nr;
		
		private string _Name;
		
		private System.Nullable<int> _Post_code;
		
		private string _City;
		
		private string _Street;
		
		private string _HNr;
		
		private string _nextMaint;
		
		private EntitySet<IBase> _IBases;

		private bool serializing;

		public Customer() {
			this.Initialize();
		}

		[Column(Storage="_Nr", DbType="Int NOT NULL", IsPrimaryKey=true), DataMember(Order=1)]
		public int Nr {
			get {
				return this._Nr;
			}
			set {
				if ((this._Nr != value)) {
					this.SendPropertyChanging();
					this._Nr = value;
					this.SendPropertyChanged("Nr");
				}
			}
		}
		
		[Column(Storage="_Name", DbType="NVarChar(255)"), DataMember(Order=2)]
		public string Name {
			get {
				return this._Name;
			}
			set {
				if ((this._Name != value)) {
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[Column(Storage="_Post_code", DbType="Int"), DataMember(Order=3)]
		public System.Nullable<int> Post_code {
			get {
				return this._Post_code;
			}
			set {
				if ((this._Post_code != value)) {
					this.SendPropertyChanging();
					this._Post_code = value;
					this.SendPropertyChanged("Post_code");
				}
			}
		}
		
		[Column(Storage="_City", DbType="NVarChar(255)"), DataMember(Order=4)]
		public string City {
			get {
				return this._City;
			}
			set {
				if ((this._City != value)) {
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		[Column(Storage="_Street", DbType="NVarChar(255)"), DataMember(Order=5)]
		public string Street {
			get {
				return this._Street;
			}
			set {
				if ((this._Street != value)) {
					this.SendPropertyChanging();
					this._Street = value;
					this.SendPropertyChanged("Street");
				}
			}
		}
		
		[Column(Storage="_HNr", DbType="NVarChar(255)"), DataMember(Order=6)]
		public string HNr {
			get {
				return this._HNr;
			}
			set {
				if ((this._HNr != value)) {
					this.SendPropertyChanging();
					this._HNr = value;
					this.SendPropertyChanged("HNr");
				}
			}
		}
		
		[Column(Storage="_nextMaint", DbType="NVarChar(255)"), DataMember(Order=7)]
		public string nextMaint {
			get {
				return this._nextMaint;
			}
			set {
				if ((this._nextMaint != value)) {
					this.SendPropertyChanging();
					this._nextMaint = value;
					this.SendPropertyChanged("nextMaint");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_IBase", Storage="_IBases", ThisKey="Nr", OtherKey="Customer"), DataMember(Order=8, EmitDefaultValue=false)]
		public EntitySet<IBase> IBases {
			get {
				if ((this.serializing && (this._IBases.HasLoadedOrAssignedValues == false))) {
					return null;
				}
				return this._IBases;
			}
			set {
				this._IBases.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_IBases(IBase entity) {
			this.SendPropertyChanging();
			entity.Customer1 = this;
		}

		private void detach_IBases(IBase entity) {
			this.SendPropertyChanging();
			entity.Customer1 = null;
		}

		private void Initialize() {
			this._IBases = new EntitySet<IBase>(new Action<IBase>(this.attach_IBases), new Action<IBase>(this.detach_IBases));
		}

		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context) {
			this.Initialize();
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[global::System.Runtime.Serialization.OnSerializingAttribute()]
		public void OnSerializing(StreamingContext context) {
			this.serializing = true;
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[global::System.Runtime.Serialization.OnSerializedAttribute()]
		public void OnSerialized(StreamingContext context) {
			this.serializing = false;
		}
	}

	[Table(Name="dbo.Installation")]
	[DataContract]
	public class Installation : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Instance;
		
		private long _Ibase;
		
		private string _Descr;
		
		private System.Nullable<double> _Amount;
		
		private EntityRef<CustIBaseView> _CustIBaseView;
		public Installation() {
			this.Initialize();
		}

		[Column(Storage="_Instance", DbType="Int NOT NULL", IsPrimaryKey=true), DataMember(Order=1)]
		public int Instance {
			get {
				return this._Instance;
			}
			set {
				if ((this._Instance != value)) {
					this.SendPropertyChanging();
					this._Instance = value;
					this.SendPropertyChanged("Instance");
				}
			}
		}
		
		[Column(Storage="_Ibase", DbType="BigInt NOT NULL"), DataMember(Order=2)]
		public long Ibase {
			get {
				return this._Ibase;
			}
			set {
				if ((this._Ibase != value)) {
					if (this._CustIBaseView.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._Ibase = value;
					this.SendPropertyChanged("Ibase");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descr", DbType="NVarChar(255)"), DataMember(Order=3)]
		public string Descr {
			get {
				return this._Descr;
			}
			set {
				if ((this._Descr != value)) {
					this.SendPropertyChanging();
					this._Descr = value;
					this.SendPropertyChanged("Descr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Amount", DbType="Float"), DataMember(Order=4)]
		public System.Nullable<double> Amount {
			get {
				return this._Amount;
			}
			set {
				if ((this._Amount != value)) {
					this.SendPropertyChanging();
					this._Amount = value;
					this.SendPropertyChanged("Amount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustIBaseView_Installation", Storage="_CustIBaseView", ThisKey="Ibase", OtherKey="Ibase", IsForeignKey=true)]
		public CustIBaseView CustIBaseView {
			get {
				return this._CustIBaseView.Entity;
			}
			set {
				CustIBaseView previousValue = this._CustIBaseView.Entity;
				if (((previousValue != value) 
							|| (this._CustIBaseView.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._CustIBaseView.Entity = null;
						previousValue.Installations.Remove(this);
					}
					this._CustIBaseView.Entity = value;
					if ((value != null)) {
						value.Installations.Add(this);
						this._Ibase = value.Ibase;
					}
					else {
						this._Ibase = default(long);
					}
					this.SendPropertyChanged("CustIBaseView");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize() {
			this._CustIBaseView = default(EntityRef<CustIBaseView>);
		}

		[OnDeserializing()]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context) {
			this.Initialize();
		}
	}
}
