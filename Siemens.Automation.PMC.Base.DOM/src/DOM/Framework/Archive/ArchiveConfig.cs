using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using log4net.Core;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Archive
{
  /// <summary>
  /// configuration of one archive
  /// </summary>
  [Serializable]
  public class ArchiveConfig : ConfigurableElement
  {
    /// <summary>
    /// Specifies the type name of this class.
    /// </summary>
    [CloneBehaviour(CloneBehaviourEnum.None)]
    private static ResourceText typeName;

    /// <summary>
    /// Container for rules specific to this type.
    /// </summary>
    [NonSerialized]
    private static RulesList typeRulesList;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static ArchiveConfig()
    {
      // The same resource key supplies both TypeName and Name.
      typeName = new ResourceText("ArchiveConfigTypeName");

      // Init rules.
      typeRulesList = new RulesList();
      // typeRulesList must exist before CreateRules adds to it. The rules are static, so all
      // instances share them.
      CreateRules();

    }

    #region Attributes

    /// <summary>
    /// path to the data archiv
    /// </summary>
    [MakesTheObjectDirty]
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    [ShouldFireProperyChanged]
    protected string archivePath = string.Empty;

    ///<summary>
    ///specifies if the database should be archived due to time limits
    ///</summary>
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    [MakesTheObjectDirty]
    [ShouldFireProperyChanged]
    protected bool archiveOldData = true;

    /// <summary>
    /// path to backup storage
    /// </summary>
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    [MakesTheObjectDirty]
    [ShouldFireProperyChanged]
    protected string backupPath = string.Empty;

    /// <summary>
    /// are the runtime measurment data to be backupped during archiving?
    /// if so, they will be written into a beckup file
    /// </summary>
    [MakesTheObjectDirty]
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    [ShouldFireProperyChanged]
    protected bool doBackup = true;

    /// <summary>
    /// maximal age reached or data oversized?
    /// </summary>
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    [MakesTheObjectDirty]
    [ShouldFireProperyChanged]
    protected int maxRuntimeDbAge = 60;

    /// <summary>
    /// auxiliary database limit
    /// </summary>
    [ShouldFireProperyChanged]
    [MakesTheObjectDirty]
    [CloneBehaviour(CloneBehaviourEnum.Deep)]
    protected int maxRuntimeDbSize = 50000;

    #endregion Attributes

    #region Contructors and Methods

    /// <summary>
    /// Construct a new archive configuration
    /// </summary>
    /// <param name="name">name of the archive configuration</param>
    /// <param name="description">description of the archive configuration</param>
    public ArchiveConfig(String name, String description) : base(name, description)
    {
          
    }

    /// <summary>
    /// Cloning and updating from another element are refused for this type. Callers must create and
    /// set up a new instance instead.
    /// </summary>
    public override ConfigurableElement PMCClone()
    {
      throw new NotSupportedException();
    }

    public override void UpdateFrom(ConfigurableElement updateFrom)
    {
      throw new NotSupportedException("The method or operation is not supported for this class.");
    }

    #endregion Contructors and Methods

    #region Properties

    /// <summary>
    /// <see cref="ConfigurableElement.TypeName"/>
    /// </summary>
    public override ResourceText TypeName
    {
      get { return typeName; }
    }

    /// <summary>
    /// Path to the data archiv
    /// </summary>
    public String ArchivePath
    {
      get { return archivePath; }
      set 
      { 
        // The old value is captured before the assignment so the change event carries both values.
        // Modified is set and the event fires even when the value is unchanged.
        string old = archivePath;
        archivePath = value;

        Modified = true;
        FirePropertyChangeEvent("ArchivePath", old, value);
      }
    }

    ///<summary>
    ///specifies if the database should be archived due to time limits
    ///</summary>
    public bool ArchiveOldData
    {
      get { return archiveOldData; }
      set 
      { 
        bool old = archiveOldData;
        archiveOldData = value;

        Modified = true;
        FirePropertyChangeEvent("ArchiveOldData", old, value);
      }
    }

    /// <summary>
    /// Path to backup storage
    /// </summary>
    public string BackupPath
    {
      get { return backupPath; }
      set 
      {
        string old = backupPath;
        backupPath = value;

        Modified = true;
        FirePropertyChangeEvent("BackupPath", old, value);
      }
    }

    /// <summary>
    /// are the runtime measurment data to be backupped during archiving?
    /// if so, they will be written into a beckup file
    /// </summary>
    public bool DoBackup
    {
      get { return doBackup; }
      set
      {
        bool old = doBackup;
        doBackup = value;

        Modified = true;
        FirePropertyChangeEvent("DoBackup", old, value);
      }
    }

    /// <summary>
    /// Maximal age reached or data oversized, in days
    /// </summary>
    public int MaxRuntimeDbAge
    {
      get { return maxRuntimeDbAge; }
      set
      {
        // 3 days is the smallest age accepted here, and lower values throw before anything
        // changes. The rule below only flags values of 0 or less, so 1 and 2 can only appear
        // through the protected field.
        if (value < 3)
        {
          throw new ArgumentOutOfRangeException("MaxRuntimeDbAge");
        }

        int old = maxRuntimeDbAge;
        maxRuntimeDbAge = value;

        Modified = true;
        FirePropertyChangeEvent("MaxRuntimeDbAge", old, value);
      }
    }

    /// <summary>
    /// Auxiliary database limit
    /// </summary>
    public int MaxRuntimeDbSize
    {
      get { return maxRuntimeDbSize; }
      set 
      {
        // There is no range check here, unlike MaxRuntimeDbAge. Zero and negative values are
        // stored and only reported by the validation rule.
        int old = maxRuntimeDbSize;
        maxRuntimeDbSize = value;

        Modified = true;
        FirePropertyChangeEvent("MaxRuntimeDbSize", old, value);
      }
    }

    public override string Name
    {
      get
      {
        // Name ignores the name given to the constructor. It always returns the type name in the
        // culture taken from ProjectFactory.
        return typeName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);

      }
      set
      {
        // The name is fixed to the type name, so any rename throws.
        throw new NotSupportedException("The name of the archive configuration cannot be changed.");
      }
    }
    #endregion Properties

    #region Rules

    /// <summary>
    /// All type-specific rules are created in this method.
    /// </summary>
    private static void CreateRules()
    {
      // Each rule binds a property name to a message resource key and a check method.
      typeRulesList.Add(new DelegateRule("ArchivePath", "ArchiveConfigRuleArchivePathCannotBeBlank", new DelegateValidate(CheckArchivePath)));
      typeRulesList.Add(new DelegateRule("BackupPath", "ArchiveConfigRuleBackupPathCannotBeBlank", new DelegateValidate(CheckBackupPath)));
      typeRulesList.Add(new DelegateRule("MaxRuntimeDbAge", "ArchiveConfigRuleMaxRuntimeDbAgeCannotBeBlank", new DelegateValidate(CheckMaxRuntimeDbAge)));
      typeRulesList.Add(new DelegateRule("MaxRuntimeDbSize", "ArchiveConfigRuleMaxRuntimeDbSizeCannotBeBlank", new DelegateValidate(CheckMaxRuntimeDbSize)));
    }

    /// <summary>
    /// <see cref="Siemens.Automation.PMC.Base.DOM.Common.Entities.ConfigurableElement.AddTypeRules(RulesList)"/>
    /// </summary>
    protected override void AddTypeRules(RulesList rulesToCheck)
    {
      base.AddTypeRules(rulesToCheck);
      // Base rules are added first, then the type rules.
      rulesToCheck.AddRange(typeRulesList);
    }

    /// <summary>
    /// Check if ArchivePath is not blank.
    /// </summary>
    /// <returns>False if path is blank</returns>
    private static bool CheckArchivePath(object obj)
    {
      bool retVal = true;

      // obj must be an ArchiveConfig; otherwise the as cast yields null and the next line throws
      // NullReferenceException. Null and empty paths fail, while a whitespace-only path passes.
      ArchiveConfig cfg = obj as ArchiveConfig;

      // The path could be null
      if (cfg.ArchivePath == null)
      {
        retVal = false;
      }

      // The path is empty
      else if (cfg.ArchivePath.Length == 0)
      {
        retVal = false;
      }

      return retVal;
    }

    /// <summary>
    /// Check if BackupPath is not blank.
    /// </summary>
    /// <returns>False if path is blank</returns>
    private static bool CheckBackupPath(object obj)
    {
      bool retVal = true;

      // Same rule as CheckArchivePath, applied to BackupPath, with the same null and whitespace
      // behaviour.
      ArchiveConfig cfg = obj as ArchiveConfig;

      // The path could be null
      if (cfg.BackupPath == null)
      {
        retVal = false;
      }

      // The path is empty
      else if (cfg.BackupPath.Length == 0)
      {
        retVal = false;
      }

      return retVal;
    }

    /// <summary>
    /// check if MaxRuntimeDbAge is not blank
    /// </summary>
    /// <returns>false if MaxRuntimeDbAge is blank</returns>
    private static bool CheckMaxRuntimeDbAge(object obj)
    {
      bool retVal = true;

      ArchiveConfig cfg = obj as ArchiveConfig;

      // Despite the word blank in the rule name, the check is numeric: zero and negative values
      // fail, and the default 60 passes.
      if (cfg.MaxRuntimeDbAge <= 0)
      {
        retVal = false;
      }

      if (cfg.MaxRuntimeDbAge == 0)
      {
        retVal = false;
      }
      return retVal;
    }

    /// <summary>
    /// check if MaxRuntimeDbSize is not blank
    /// </summary>
    /// <returns>false if MaxRuntimeDBSize is blank</returns>
    private static bool CheckMaxRuntimeDbSize(object obj)
    {
      bool retVal = true;

      ArchiveConfig cfg = obj as ArchiveConfig;

      // Zero and negative values fail, and the default 50000 passes. The setter has no bound, so
      // this is the only place a non-positive size is caught.
      if (cfg.MaxRuntimeDbSize <= 0)
      {
        retVal = false;
      }

      if (cfg.MaxRuntimeDbSize == 0)
      {
        retVal = false;
      }
      return retVal;
    }

    #endregion Rules

  }
}
