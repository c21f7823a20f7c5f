/*
 * Maps one row of a customer/installed-base view to an object that LINQ to SQL can track and that
 * DataContract serialization can send. Each scalar setter skips equal values; otherwise it raises
 * PropertyChanging, stores the value and raises PropertyChanged with the property name. The IBase1
 * reference and the IBase.CustIBaseViews collection keep each other in step through re-entrant
 * setter calls and attach/detach callbacks. Initialize must run before any association is used, so
 * both the constructor and the deserialization hook call it. The serializing flag, set and cleared
 * around serialization, makes unloaded child collections read as null.
 */
namespace SolreRel.Service
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Both Nr and Ibase carry IsPrimaryKey, so a row is identified by the pair, and the same Nr
	/// can appear once per Ibase value.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CustIBaseView")]
	[DataContractAttribute()]
	public class CustIBaseView : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every change notification,
		/// so PropertyChanging listeners cannot tell which property is about to change.
		/// </summary>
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
		
		/// <summary>
		/// Both child sets join on this object's Ibase value, and the IBase1 reference resolves
		/// through the same column, so all three associations depend on Ibase.
		/// </summary>
		private EntitySet<Installation> _Installations;
		
		private EntitySet<Assignment> _Assignments;
		
		private EntityRef<IBase> _IBase1;
		
		/// <summary>
		/// True only between OnSerializing and OnSerialized; the collection getters read it to
		/// decide whether to return null.
		/// </summary>
		private bool serializing;

    public CustIBaseView()
    {
		this.Initialize();
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nr", DbType="Int NOT NULL", IsPrimaryKey=true)]
    [DataMember(Order = 1)]
    public int Nr
    {
      get
      {
        return this._Nr;
      }
      set
      {
        // The inequality check means assigning the current value raises no events and does not
        // mark the object as changed.
        if ((this._Nr != value))
        {
          this.SendPropertyChanging();
          this._Nr = value;
          this.SendPropertyChanged("Nr");
        }
      }
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 2)]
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
    [DataMember(Order = 3)]
    public System.Nullable<int> Post_code
    {
      get
      {
        return this._Post_code;
      }
      set
      {
        // Lifted Nullable comparison treats null and null as equal and null and 5 as different, so
        // clearing an already-null value raises nothing.
        if ((this._Post_code != value))
        {
          this.SendPropertyChanging();
          this._Post_code = value;
          this.SendPropertyChanged("Post_code");
        }
      }
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="NVarChar(255)")]
    [DataMember(Order = 4)]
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
    [DataMember(Order = 5)]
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
    [DataMember(Order = 6)]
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

	/// <summary>
	/// The key half that also acts as the foreign key to IBase; IBase1's setter writes its backing
	/// field directly.
	/// </summary>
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
                // Once IBase1 has been loaded or assigned, the key can only change through IBase1.
                // Writing the number directly would leave the column and the referenced entity
                // disagreeing, so the setter throws instead.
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
    [DataMember(Order = 8)]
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
    [DataMember(Order = 9)]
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
		
    /// <summary>
    /// CanBeNull=false tells the mapping the column rejects null. The setter itself does not check,
    /// so a null only fails when it reaches the database.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IBaseCity", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
    [DataMember(Order = 10)]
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
    [DataMember(Order = 11)]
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
    [DataMember(Order = 12)]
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
    [DataMember(Order = 13)]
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
    [DataMember(Order = 14)]
    public double lat
    {
      get
      {
        return this._lat;
      }
      set
      {
        // With double, NaN != NaN is true, so assigning NaN to a field that already holds NaN
        // still raises both change events.
        if ((this._lat != value))
        {
          this.SendPropertyChanging();
          this._lat = value;
          this.SendPropertyChanged("lat");
        }
      }
    }
		
    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lon", DbType="Float NOT NULL")]
    [DataMember(Order = 15)]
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
    [DataMember(Order = 16)]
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
		
    /// <summary>
    /// Links by matching this Ibase to the child's Ibase. EmitDefaultValue=false leaves the member
    /// out of serialized output whenever the getter yields null.
    /// </summary>
    [global::System.Data.Linq.Mapping.AssociationAttribute(Name="CustIBaseView_Installation", Storage="_Installations", ThisKey="Ibase", OtherKey="Ibase")]
    [DataMember(Order = 18, EmitDefaultValue=false)]
    public EntitySet<Installation> Installations
    {
        get
        {
            // While serializing, a set that was never loaded or assigned yields null instead of
            // the EntitySet. Enumerating it would otherwise start a deferred load during
            // serialization.
            if (this.serializing && !this._Installations.HasLoadedOrAssignedValues)
            {
                return null;
            }
            return this._Installations;
        }
        set
        {
            // Assign replaces the set's contents with the given items rather than swapping the
            // EntitySet instance, so the attach/detach callbacks stay wired.
            this._Installations.Assign(value);
        }
    }
		
    /// <summary>
    /// The child's key member here is named IBase, unlike Installations, which uses Ibase.
    /// </summary>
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
		
    /// <summary>
    /// This property has no DataMember, so the parent entity is never serialized with the row; only
    /// the Ibase number travels.
    /// </summary>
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
        // The second condition lets the first assignment go through even when the value is null,
        // because the reference has then never been assigned. A later assignment of the same
        // entity is then a no-op.
        if (((previousValue != value) 
                    || (this._IBase1.HasLoadedOrAssignedValue == false)))
        {
          this.SendPropertyChanging();
          if ((previousValue != null))
          {
            // The reference is cleared before Remove. The detach callback re-enters this setter
            // with null, finds the reference already null and assigned, and does nothing, which
            // ends the recursion.
            this._IBase1.Entity = null;
            previousValue.CustIBaseViews.Remove(this);
          }
          this._IBase1.Entity = value;
          if ((value != null))
          {
            // Add fires IBase.attach_CustIBaseViews, which sets IBase1 back to value. Because the
            // reference already holds value, that nested call is a no-op.
            value.CustIBaseViews.Add(this);
            // The key is copied into the field rather than through Ibase, whose guard would throw
            // now that the reference is assigned. For example, linking to an IBase whose Ibase1 is
            // 42 sets Ibase to 42.
            this._Ibase = value.Ibase1;
          }
          else
          {
            // Detaching leaves the key as 0, and 0 is also half of this object's primary key.
            this._Ibase = default(long);
          }
          this.SendPropertyChanged("IBase1");
        }
      }
    }
		
    public event PropertyChangingEventHandler PropertyChanging;
		
    public event PropertyChangedEventHandler PropertyChanged;
		
    /// <summary>
    /// The event is read twice, once for the check and once for the call, so a handler removed on
    /// another thread in between could leave a null delegate.
    /// </summary>
    protected virtual void SendPropertyChanging()
    {
        if ((this.PropertyChanging != null))
        {
            this.PropertyChanging(this, emptyChangingEventArgs);
        }
    }
		
    /// <summary>
    /// Unlike the changing event, a fresh args object carrying the property name is built for each
    /// notification.
    /// </summary>
    protected virtual void SendPropertyChanged(String propertyName)
    {
        if ((this.PropertyChanged != null))
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
		
    /// <summary>
    /// Called by the Installations EntitySet when an item is added; it points the child's
    /// CustIBaseView back at this object so both sides agree.
    /// </summary>
    private void attach_Installations(Installation entity)
    {
        this.SendPropertyChanging();
        entity.CustIBaseView = this;
    }
		
    /// <summary>
    /// Called when an item leaves Installations; it clears the child's back reference.
    /// </summary>
    private void detach_Installations(Installation entity)
    {
        this.SendPropertyChanging();
        entity.CustIBaseView = null;
    }
		
    /// <summary>
    /// Same pairing as the installation callbacks, applied to the Assignments set.
    /// </summary>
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
		
    /// <summary>
    /// Builds empty sets bound to this instance's callbacks and resets the parent reference to
    /// unloaded. Any set created without the callbacks would not update the children's back
    /// references.
    /// </summary>
    private void Initialize()
    {
		this._Installations = new EntitySet<Installation>(new Action<Installation>(this.attach_Installations), new Action<Installation>(this.detach_Installations));
		this._Assignments = new EntitySet<Assignment>(new Action<Assignment>(this.attach_Assignments), new Action<Assignment>(this.detach_Assignments));
		this._IBase1 = default(EntityRef<IBase>);
    }
	
				/// <summary>
				/// DataContract deserialization does not run the constructor, so without this call
				/// the sets would be null and the association getters would throw.
				/// </summary>
				[global::System.Runtime.Serialization.OnDeserializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			Initialize();
		}

		/// <summary>
		/// The flag is raised before any member is read, so the collection getters see it while
		/// their values are written.
		/// </summary>
		[global::System.Runtime.Serialization.OnSerializing()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnSerializing(StreamingContext context)
		{
			serializing = true;
		}

		/// <summary>
		/// Clearing the flag restores normal getter behavior; if serialization throws first, this
		/// hook does not run and the flag stays set.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Runtime.Serialization.OnSerialized()]
		public void OnSerialized(StreamingContext context)
		{
			serializing = false;
		}

					}
}
#pragma warning restore 1591
