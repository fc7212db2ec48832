/*
 * A formula-based export column that adds a column name to the formula state held by
 * EntityFormula. Cloning, updating and PMC equality each handle the name here and then hand the
 * formula, its ID and the used measuring points to the base class. ToString and GetHashCode both
 * go by the column name. A static helper builds three default columns, each with formula ID -1.
 */
using System;
using System.Collections;

//ambient stuff
using Siemens.Automation.PMC.Base.DOM.Framework;

//log4net
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
  public class DataExportColumnDefinition : EntityFormula
  {
    #region "static members"
    private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    #endregion "static members"

    #region "fields"
    [ShouldFireProperyChanged, MakesTheObjectDirty]
    [CloneBehaviour(CloneBehaviourEnum.None)]
    protected string columnName;
    // type name for DataExport
    [CloneBehaviour(CloneBehaviourEnum.None)]
    private static ResourceText typeName = new ResourceText("DataExportColumnDefinitionTypeName");
    #endregion "fields"

    #region "constructors"
    /// <summary>
    /// The base constructor only stores the ID. Unlike the FormulaID setter, it does not push the
    /// ID into the inner Formula objects.
    /// </summary>
    public DataExportColumnDefinition( int formulaID, string columnName )
      : base( formulaID )
    {
      this.columnName = columnName;
    }
    /// <summary>
    /// internally used for cloning
    /// </summary>
    /// <param name="from"></param>
    public DataExportColumnDefinition(DataExportColumnDefinition from )
      : base( from )
    {
      this.columnName = from.columnName;
    }
    public override ConfigurableElement PMCClone()
    {
      return new DataExportColumnDefinition(this);
    }

    public override void UpdateFrom(ConfigurableElement updateFrom )
    {
      DataExportColumnDefinition p = updateFrom as DataExportColumnDefinition;
      if( p == null )
      {
        throw new ArgumentOutOfRangeException();
      }
      // The name has to be copied here because the base UpdateFrom copies only formula-related
      // state. The type check above already guarantees that the base class's own cast will
      // succeed.
      this.columnName = p.columnName;

      base.UpdateFrom( updateFrom );
    }
    #endregion

    #region "Properties"

    /// <summary>
    /// Gets a ResourceText describing the type.
    /// </summary>
    public override ResourceText TypeName
    {
      get { return typeName; }
    }

    public string ColumnName
    {
      get
      {
        return this.columnName;
      }
      set
      {
        string oldValue = this.columnName;
        this.columnName = value;
        this.Modified = true;
        FirePropertyChangeEvent("ColumnName", oldValue, value);
      }
    }

    #endregion "Properties"

    public override string ToString()
    {
      return this.ColumnName;
    }
    /// <summary>
    /// The hash follows the column name, so two columns with the same name hash alike. A null name
    /// makes ToString return null, and this line then throws NullReferenceException.
    /// </summary>
    public override int GetHashCode()
    {
      return this.ToString().GetHashCode();
    }

    public static ArrayList GetDefaultColumnDefinitions()
    {
      ArrayList dataExportColumnDefinitions = new ArrayList();
      // The defaults pass -1 instead of drawing an ID from the base counter, so all three share
      // the same formula ID.
      dataExportColumnDefinitions.Add(new DataExportColumnDefinition(-1, "Row"));
      dataExportColumnDefinitions.Add(new DataExportColumnDefinition(-1, "UniversalTime"));
      dataExportColumnDefinitions.Add(new DataExportColumnDefinition(-1, "LocalTime"));
      return dataExportColumnDefinitions;
    }
    #region "object compare methods"
    public override bool PMCEquals(ConfigurableElement obj)
    {
      DataExportColumnDefinition dataExportColumnDefinitionType = obj as DataExportColumnDefinition;

      if (dataExportColumnDefinitionType == null)
      {
        return false;
      }

      if (Object.ReferenceEquals(this, dataExportColumnDefinitionType))
      {
        return true;
      }

      // Names are compared with ordinal, case-sensitive string equality. The base then compares
      // the formulas, the IDs and the used measuring points.
      if (columnName != dataExportColumnDefinitionType.columnName)
      {
        return false;
      }

      return base.PMCEquals(obj);
    }

    #endregion "Equality check methods"

  }
}
