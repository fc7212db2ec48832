using System;
using System.Collections.Generic;

//log4net
using log4net;

//Ambient stuff
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Math.PMCFormula;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
  /// <summary>
  /// A EntityFormula is used to compute a new value from other measuring points values.
  /// </summary>
  [Serializable]
  public class EntityFormula : ConfigurableElement
  {
    #region "static members"
    private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    #endregion "static members"

    /// <summary>
    /// Defines the types you can use in a virtual measuring point formula.
    /// </summary>
    public enum AllowedTypesEnum
    {
      /// <summary>
      /// All types are allowed.
      /// </summary>
      allowedAll = 0,
      /// <summary>
      /// Only measuring points are allowed.
      /// </summary>
      allowedMp = 1,
      /// <summary>
      /// Only measuring points and virtual measuring points are allowed.
      /// </summary>
      allowedMpVmp = 2
    }

    #region "fields"
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    [MakesTheObjectDirty]
    private AllowedTypesEnum allowedTypes;

    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    private Siemens.Automation.PMC.Base.Math.PMCFormula.Formula formula = new Formula();

    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    private Siemens.Automation.PMC.Base.Math.PMCFormula.Formula testFormula = new Formula();

    //the unique id in the project
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    protected int formulaID;

    /// <summary>
    /// A shared counter for the parameterless constructor; it is not thread-safe and it restarts at
    /// 0 in each process.
    /// </summary>
    [CloneBehaviour(CloneBehaviourEnum.None)]
    private static int lastID = 0;

    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    protected IDictionary<int, MeasuringPointBase> usedObjects = new Dictionary<int, MeasuringPointBase>();
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    private IDictionary<int, string> objectIDsToVariables = new Dictionary<int, string>();
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    private IDictionary<int, int> objectIDsToArrayIndexes = new Dictionary<int, int>();
    /// <summary>
    /// The element registered in the used-by lists of the referenced measuring points. It stays
    /// null when the parameterless or id constructor is used.
    /// </summary>
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    private ConfigurableElement owner;

    // type name for formula
    [CloneBehaviour(CloneBehaviourEnum.None)]
    private static ResourceText typeName = new ResourceText("EntityFormulaTypeName");

    #endregion "fields"

    #region "constructors"

    /// <summary>
    /// constructor used by serialization
    /// </summary>
    public EntityFormula()
      : this(lastID++)
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EntityFormula"/> class.
    /// </summary>
    /// <param name="owner">The owner.</param>
    public EntityFormula(ConfigurableElement owner)
      : this()
    {
      this.owner = owner;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EntityFormula"/> class.
    /// </summary>
    /// <param name="id"></param>
    public EntityFormula(int id)
      : base("", "")
    {
      // Only the ID field is set here; the two Formula objects keep their own formulaID until the
      // FormulaID setter runs.
      formulaID = id;
    }

    /// <summary>
    /// Constructor for CopyConstructor.
    /// </summary>
    /// <param name="from"></param>
    /// <param name="owner"></param>
    public EntityFormula(EntityFormula from, ConfigurableElement owner)
      : base(from)
    {
      this.owner = owner;
      this.CopyFrom(from);
    }

    /// <summary>
    /// Constructor for CopyConstructor.
    /// </summary>
    /// <param name="from"></param>
    public EntityFormula(EntityFormula from)
      : base(from)
    {
      this.owner = from.owner;
      this.CopyFrom(from);
    }

    /// <summary>
    /// Copy the data from one <see cref="EntityFormula"/> to this object.
    /// </summary>
    /// <param name="from"></param>
    private void CopyFrom(EntityFormula from)
    {
      this.allowedTypes = from.allowedTypes;
      this.formula = new Formula(from.formula);
      this.testFormula = new Formula(from.testFormula);
      this.formulaID = from.formulaID;

      // Entries are added, not replaced, so UpdateFrom clears the maps before calling this.
      foreach (KeyValuePair<int, int> kvp in from.objectIDsToArrayIndexes)
      {
        this.objectIDsToArrayIndexes.Add(kvp.Key, kvp.Value);
      }
      foreach (KeyValuePair<int, string> kvp in from.objectIDsToVariables)
      {
        this.objectIDsToVariables.Add(kvp.Key, kvp.Value);
      }
      foreach (KeyValuePair<int, MeasuringPointBase> kvp in from.usedObjects)
      {
        this.usedObjects.Add(kvp.Key, kvp.Value);
        // Registers the new Owner, not from's owner, with every measuring point. Owner must be set
        // before CopyFrom runs.
        kvp.Value.AddUsedByElement(this.Owner);
      }
    }


    /// <summary>
    /// update the current object with the values of the parameter.
    /// </summary>
    /// <param name="updateFrom"></param>
    public override void UpdateFrom(ConfigurableElement updateFrom)
    {
      EntityFormula p = updateFrom as EntityFormula;
      if (p == null)
      {
        // Only another EntityFormula can be applied; any other element type is rejected.
        throw new ArgumentOutOfRangeException();
      }

      foreach (MeasuringPointBase m in usedObjects.Values)
      {
        m.RemoveUsedByElement(Owner);
      }
      usedObjects.Clear();
      objectIDsToVariables.Clear();
      objectIDsToArrayIndexes.Clear();

      this.CopyFrom(p);

      base.UpdateFrom(updateFrom);
    }

    public override ConfigurableElement PMCClone()
    {
      return new EntityFormula(this);
    }

    #endregion "constructors"

    #region "Properties"

    /// <summary>
    /// Gets or sets the allowed types.
    /// </summary>
    /// <value>The allowed types.</value>
    public AllowedTypesEnum AllowedTypes
    {
      get
      {
        return this.allowedTypes;
      }
      set
      {
        this.Modified = true;
        this.allowedTypes = value;
      }
    }

    /// <summary>
    /// Gets or sets the formula ID.
    /// </summary>
    /// <value>The formula ID.</value>
    public int FormulaID
    {
      get
      {
        return formulaID;
      }
      set
      {
        formulaID = value;
        // Keeps both Formula objects on the same ID as this entity.
        formula.formulaID = value;
        testFormula.formulaID = value;
      }
    }



    /// <summary>
    /// Gets or sets the formula.
    /// </summary>
    /// <value>The formula.</value>
    public Formula Formula
    {
      get
      {
        return this.formula;
      }
    }

    /// <summary>
    /// Gets a ResourceText describing the type.
    /// </summary>
    public override ResourceText TypeName
    {
      get { return typeName; }
    }

    /// <summary>
    /// Is also used by Analysis Layer
    /// </summary>
    public IDictionary<int, MeasuringPointBase> UsedObjects
    {
      get { return usedObjects; }
    }

    /// <summary>
    /// used in VirtualMeasuringPointAnalysis
    /// </summary>
    public IDictionary<int, int> ObjectIDsToArrayIndexes
    {
      get { return objectIDsToArrayIndexes; }
    }

    #endregion "Properties"

    #region "previously private methods which were made public since they are frequently used by subclasses"

    /// <summary>
    /// Checks whether the formula is validated by the PMCFormula parser
    /// and all variables exists in the current project.
    /// </summary>
    /// <param name="formulaString"></param>
    /// <returns>True if the formula is good.</returns>
    public bool CheckFormula(string formulaString)
    {
      // Check if it is a valid Formula
      try
      {
        // Parsing goes into testFormula, so a rejected string leaves the live formula and its maps
        // unchanged.
        testFormula.SetFormula(formulaString);//test it
      }
      catch (FormulaNotValidException)
      {
        return false;
      }

      // Every variable must name a measuring point in the project, and its type must be allowed by
      // AllowedTypes.
      if (!CheckVariablesExistsInProject(testFormula))// Check that all the Variables of the formula
      { //are available in the current Project.
        return false;
      }
      return true;
    }

    /// <summary>
    /// Gets or Sets the formula eg. <c>{press1} + {press2}</c> with MeasuringPoint names.
    /// </summary>
    /// <value>The formula.</value>
    public string FormulaString
    {
      get
      {
        // Replaces each internal variable token with the current quoted name of its measuring
        // point. This way a renamed point shows its new name.
        string result = (string)formula.OriginalFormula.Clone();
        foreach (KeyValuePair<int, string> kp in objectIDsToVariables)
        {
          MeasuringPointWithMeasurement mp = null;
          // Assumes every mapped ID is still in one of the two project lists; otherwise mp stays
          // null and the name lookup throws.
          if (Project.MeasuringPointList.ContainsKey(kp.Key))
            mp = Project.MeasuringPointList[kp.Key];
          else if (Project.VirtualMeasuringPointList.ContainsKey(kp.Key))
            mp = Project.VirtualMeasuringPointList[kp.Key];

          string value = (string)mp.Name.Clone();
          Formula.Quote(ref value);

          result = result.Replace(kp.Value, value);
        }
        return result;
      }
      set
      {
        // The string is validated before anything is changed. A bad string throws and leaves the
        // state unchanged.
        if (!CheckFormula(value))
        {
          throw new ArgumentException("Error in the formula string.");
        }
        string oldValue = formula.OriginalFormula;
        formula.SetFormula(value);
        // Must run after SetFormula, because it rebuilds the maps from the new formula's
        // variables.
        this.AdjustUsedObjects();
        this.Modified = true;

        FirePropertyChangeEvent(EntityPropertyEnum.FormulaString.ToString(), oldValue, value);
      }
    }

    public ConfigurableElement Owner
    {
      get
      {
        return this.owner;
      }
    }

    #endregion

    internal override void OnRemovedFromProjectBase(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase project)
    {
      base.OnRemovedFromProjectBase(project);
      foreach (MeasuringPointBase mpBase in usedObjects.Values)
      {
        mpBase.RemoveUsedByElement((ConfigurableElement)Owner);
      }
    }
    internal override void OnAddedInProjectBase(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase project)
    {
      base.OnAddedInProjectBase(project);
      foreach (MeasuringPointBase mpBase in usedObjects.Values)
      {
        mpBase.AddUsedByElement(Owner);
      }
    }

    /// <summary>
    /// after formula change method adjusts UsedObjects to the new formula object list
    /// </summary>
    protected void AdjustUsedObjects()
    {
      // remove registry of this element from all used Objects
      foreach (MeasuringPointBase m in usedObjects.Values)
      {
        // Unregisters from the old points first, so points no longer in the formula stop listing
        // the owner.
        m.RemoveUsedByElement(Owner);
      }

      // clear all formula-related object dictionaries
      usedObjects.Clear();
      objectIDsToVariables.Clear();
      objectIDsToArrayIndexes.Clear();

      // add all used objects and fill dictionaries
      foreach (KeyValuePair<string, int> kp in formula.Variables)
      {
        string variable = kp.Key;
        // Relies on CheckFormula having verified the name; an unknown name gives null and throws
        // here.
        MeasuringPointBase m = Project.GetMeasuringPointByName(variable);
        m.AddUsedByElement(Owner);

        this.usedObjects.Add(m.ID, m);

        string variableMap = "";
        // If the variable has no map entry, TryGetValue sets variableMap to null, not "".
        formula.VariablesMap.TryGetValue(variable, out variableMap);
        objectIDsToVariables.Add(m.ID, variableMap);

        objectIDsToArrayIndexes.Add(m.ID, kp.Value);
      }
    }

    #region "ToString method"

    public override string ToString()
    {
      return (string)formula.OriginalFormula.Clone();
    }

    #endregion "ToString method"

    #region "private methods"

    /// <summary>
    /// Determines whether the type of the parameter is an allowed type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    private bool IsTypeAllowed(Type type)
    {
      //the type of the entitity as string
      string typeString = type.ToString();
      // Compares only the simple type name after the last dot, so the namespace is ignored and
      // subclasses do not match.
      int found = typeString.LastIndexOf('.');
      typeString = typeString.Substring(found + 1);
      switch (allowedTypes)
      {
        case AllowedTypesEnum.allowedMp:
          if (typeString == "MeasuringPoint")
            return true;
          return false;
        case AllowedTypesEnum.allowedMpVmp:
          if (typeString == "MeasuringPoint" || typeString == "VirtualMeasuringPoint")
            return true;
          return false;
        case AllowedTypesEnum.allowedAll:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Checks the variables exists in project.
    /// </summary>
    /// <param name="form">The form.</param>
    /// <returns></returns>
    private bool CheckVariablesExistsInProject(Formula form)
    {
      foreach (string s in form.Variables.Keys)
      {
        MeasuringPointBase mpb = Project.GetMeasuringPointByName(s);
        if (mpb == null)
        {
          return false;
        }
        else
        {
          if (!this.IsTypeAllowed(mpb.GetType()))
          {
            return false;
          }
        }
      }
      return true;
    }

    public MediumTypeEnum GetMediumForMeasuringPoints()
    {
      MediumTypeEnum res = MediumTypeEnum.None;
      bool foundFirst = false;
      // Returns None if a variable is unknown or the media differ, and also when the formula has
      // no variables.
      foreach (string s in formula.Variables.Keys)
      {
        MeasuringPointBase mpb = Project.GetMeasuringPointByName(s);
        if (mpb == null)
        {
          return MediumTypeEnum.None;
        }
        else
        {
          if (!foundFirst)
          {
            foundFirst = true;
            res = mpb.Medium.Type;
          }
          else
          {
            if (res != mpb.Medium.Type)
            {
              return MediumTypeEnum.None;
            }

          }
        }
      }
      return res;
    }

    private bool CheckMeasuringPointsAreOfTheSameMedium(Formula form)
    {
      MediumTypeEnum mt = MediumTypeEnum.None;
      bool foundfirst = false;
      foreach (string s in form.Variables.Keys)
      {
        MeasuringPointBase mpb = Project.GetMeasuringPointByName(s);
        if (mpb == null)
        {
          return false;
        }
        else
        {
          if (!foundfirst)
          {
            foundfirst = true;
            mt = mpb.Medium.Type;
          }
          else
          {
            if (mt != mpb.Medium.Type)
            {
              return false;
            }

          }
        }
      }
      return true;
    }

    public bool CheckAllRasterValuesSame()
    {
      if (this.UsedObjects.Count > 0)
      {
        int rValue = 0;
        IEnumerator<MeasuringPointBase> f = this.UsedObjects.Values.GetEnumerator();
        // The first point's value is the reference; the loop then compares every point with it,
        // including the first.
        f.MoveNext();
        rValue = f.Current.Medium.RasterValue;

        foreach (MeasuringPointBase mp in this.UsedObjects.Values)
        {
          if (rValue != mp.Medium.RasterValue)
            return false;
        }
      }
      return true;
    }

    public bool CheckAllMPsActive()
    {
      foreach (MeasuringPointBase mp in this.UsedObjects.Values)
      {
        if (!mp.Active)
          return false;
      }
      return true;
    }

    public bool AreAllUnitsSame()
    {
      if (this.UsedObjects.Count > 0)
      {
        Unit u = null;
        IEnumerator<MeasuringPointBase> f = this.UsedObjects.Values.GetEnumerator();
        f.MoveNext();
        u = f.Current.Unit;

        foreach (MeasuringPointBase mp in this.UsedObjects.Values)
        {
          if (!mp.Unit.PMCEquals(u))
            return false;
        }
      }
      return true;
    }

    public bool AreAllMediumsSame()
    {
      if (this.UsedObjects.Count == 0)
        return true;

      // Overwritten at once below; the list is known to be non-empty here.
      Medium m = ProjectBase.NullMedium;
      IEnumerator<MeasuringPointBase> f = this.UsedObjects.Values.GetEnumerator();
      f.MoveNext();
      m = f.Current.Medium;

      foreach (MeasuringPointBase mp in this.UsedObjects.Values)
      {
        if (!mp.Medium.PMCEquals(m))
          return false;
      }
      return true;
    }

    #endregion "private methods"

    #region "object compare methods"

    /// <summary>
    /// Equality check on the persistend values of the object. Ignores changes to Modified property.
    /// </summary>
    /// <param name="obj">Object to check on.</param>
    /// <returns></returns>
    public override bool PMCEquals(ConfigurableElement obj)
    {
      EntityFormula formulaType = obj as EntityFormula;
      if (formulaType == null)
      {
        return false;
      }

      if (Object.ReferenceEquals(this, formulaType))
      {
        return true;
      }

      if (this.allowedTypes != formulaType.allowedTypes)
      {
        return false;
      }

      if (!formula.Equals(formulaType.formula))
      {
        return false;
      }

      if (!testFormula.Equals(formulaType.testFormula))
      {
        return false;
      }

      if (this.formulaID != formulaType.formulaID)
      {
        return false;
      }

      if (!EntityCollectionProperty.CollectionElementsEquals<int>(this.objectIDsToArrayIndexes, formulaType.objectIDsToArrayIndexes))
      {
        return false;
      }

      if (!EntityCollectionProperty.CollectionElementsEquals<string>(this.objectIDsToVariables, formulaType.objectIDsToVariables))
      {
        return false;
      }

      // Measuring points are compared by reference, not by value.
      if (!EntityCollectionProperty.CollectionElementsReferenceEquals<MeasuringPointBase>(this.usedObjects.Values, formulaType.usedObjects.Values))
      {
        return false;
      }

      return base.PMCEquals(obj);
    }

    #endregion "Equality check methods"
  }
}
