using System;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
  [Serializable]
  public abstract class HardwareTree : TreeModel
  {
    /// <summary>
    /// Every hardware tree gets its own lost-and-found folder as a child of the root, tied to the
    /// root's project. IsAllowedAdd compares against this instance by reference.
    /// </summary>
    public HardwareTree(BaseNode rootNode)
      : base(rootNode) 
    {
      type = TreeTypeEnum.HW;
      
      lostAndFoundFolderNode = new LostAndFoundFolderNode();
      lostAndFoundFolderNode.Data.UpdateProjectRef(rootNode.Data.Project);
      this.Root.Add(lostAndFoundFolderNode);
      
    }
    
    /// <summary>
    /// rootData must be a ProjectBase. Any other type makes the as cast null, and reading Server
    /// then throws NullReferenceException.
    /// </summary>
    public HardwareTree(ConfigurableElement rootData)
      : this(new BaseNode((rootData as ProjectBase).Server))
    {
    }

    public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
    {
      if (!base.IsAllowedAdd(parent, child))
        return false;

      // This is an exact type test, so subclasses of Folder skip it. A folder is accepted only if
      // each of its children could itself be added under the same parent; nested folders recurse.
      if (child.Data.GetType().Equals(typeof(Folder))){

        foreach (BaseNode childNode in (child as BaseNode).Children)
        {
          if (!IsAllowedAdd(parent, childNode))
            return false;
        }
      }

      // Virtual measuring points never go into this tree, and nothing may be placed under a
      // measuring point. Both are exact type tests.
      if (child.Data.GetType().Equals(typeof(VirtualMeasuringPoint))) return false;
      
      if (parent.Data.GetType().Equals(typeof(MeasuringPoint))) return false;

      //a folder is always allowed
      if (child.Data.GetType().Equals(typeof(Folder)))
        return true;

      //we do not want to have something besides measuring points in switching devices
      if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(SwitchingDevice), child, typeof(MeasuringPoint), typeof(Folder)))
        return true;

      //we do not want to have something besides measuring points in measuring devices
      if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(MeasuringDevice), child, typeof(MeasuringPoint), typeof(Folder)))
        return true;

      //we do not want to have something besides measuring points in plc but folders
      if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(PLC), child, typeof(MeasuringPoint), typeof(Folder)))
        return true;

      //we want to have switching devices in plc but folders
      if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(PLC), child, typeof(SwitchingDevice), typeof(Folder)))
        return true;
      
      //we want to have measuring devices in plc but folders
      if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(PLC), child, typeof(MeasuringDevice), typeof(Folder)))
        return true;

      //we want to  have plcs in the server object but folders
      if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(Server), child, typeof(PLC), typeof(Folder)))
        return true;

      // Last case: below the lost-and-found folder, devices, modules, measuring points and folders
      // are accepted. These are is tests, so they also admit subclasses.
      if (object.ReferenceEquals(parent.GetFirstAncestorNotOfType(typeof(Folder)), this.LostAndFoundFolderNode))
      {
        // Devices
        if (child.Data is Device) return true;
        // DeviceModule
        if (child.Data is DeviceModule) return true;
        // Measuring Point
        if (child.Data is MeasuringPoint) return true;
        // Folder
        if (child.Data is Folder) return true;
      }
      // Anything not allowed by a rule above is refused.
      return false;
    }

    public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
    {

      if (!base.IsAllowedMove(entity, source, destination))
        return false;


      // A move is judged as an add at the destination; the source only matters to the base check.
      return IsAllowedAdd(destination, entity);
    }

    /// <summary>
    /// Create command that takes care that the UI is updated with the given node set.
    /// </summary>
    internal override void CreateCommandToUpdateTreeModel(CmdTreeModel command, BaseNode destinationParentNode)
    {
      // On delete, the removed element is also unassigned from its device or PLC. Only the first
      // matching branch runs, so at most one unassign command is added.
      if (command is CmdDeleteNode)
      {
        ConfigurableElement node = ((CmdDeleteNode)command).NodeToBeDeleted.Data;      

        if (node is MeasuringPoint && (node as MeasuringPoint).Device != null)
        {
          CmdUnAssignMPFromDevice un = new CmdUnAssignMPFromDevice((node as MeasuringPoint).Device, (node as MeasuringPoint), null);
          command.AddUpdateCommands(un);
        }
        else
          if (node is MeasuringDevice && (node as MeasuringDevice).PLC != null)
          {
            CmdUnAssignMeasuringDeviceFromPLC un = new CmdUnAssignMeasuringDeviceFromPLC((node as MeasuringDevice).PLC, (node as MeasuringDevice), null);
            command.AddUpdateCommands(un);
          }
          else
            if (node is SwitchingDevice && (node as SwitchingDevice).PLC != null)
            {
              CmdUnAssignSwitchingDeviceFromPLC un = new CmdUnAssignSwitchingDeviceFromPLC((node as SwitchingDevice).PLC, (node as SwitchingDevice), null);
              command.AddUpdateCommands(un);
            }
            else
              if (node is DeviceModule && (node as DeviceModule).Device != null)
              {
                CmdUnAssignDeviceModuleFromDevice un = new CmdUnAssignDeviceModuleFromDevice((node as DeviceModule).Device, (node as DeviceModule), null);
                command.AddUpdateCommands(un);
              }
      }

            
      // This runs for every command, after any unassign command has been added.
      EDTTree.CreateCommandToUpdateTreeModel(this, command, destinationParentNode);
    }

    /// <summary>
    /// Handles loading of the lost and found folder.
    /// </summary>
    public override void OnLoad(ProjectBase prj)
    {      
      // Only the lost-and-found folder's data is loaded here. The check guards against a null
      // field.
      if (lostAndFoundFolderNode != null) 
      {
        lostAndFoundFolderNode.Data.OnLoad(prj);
      }
    }
  }
}
