/*
 * Builds a user project. Its constructor adds five scheduled default tasks and then runs the rule
 * check. CreateTreeModels assembles seven tree models, and one of them, the medium tree, is filled
 * with default media and units that are each registered through AddEntity. Validation comes from a
 * static rule list that the static constructor fills once, and AddTypeRules appends it after the
 * base rules. Each rule is a static predicate over the project: it checks the PLC count, the
 * number of non-zero raster values, or duplicate address parameters among devices.
 * DownloadableState turns the collected broken rules into a download verdict, ProjectIsDownloaded
 * records the server version, and UpdateFrom is not supported.
 */
using System;
using System.Collections.Generic;

using log4net;

using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Interfaces;
using System.Linq;
using System.Collections.ObjectModel;

using Siemens.Automation.PMC.Base.DOM.Tasks.Misc;
using System.Collections;
using Siemens.Automation.PMC.Base.DOM.Tasks;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    /// <summary>
    /// Klasse, die ein Base-Projekt repraesentiert.
    /// </summary>
    [Serializable]
    public class Project : ProjectBase
    {
        #region FIELDS
        /// <summary>
        /// Logging object
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Max Number of PLC that can be created in a project
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        public static readonly int MAXNUMBEROFPLC = 10;

        /// <summary>
        /// texts to display this back end element
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("ProjectTypeName");

        /// <summary>
        /// rules for checks
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        [NonSerialized]
        private static RulesList typeRulesList = new RulesList();
              
        #endregion FIELDS

        #region CLASSMETHODS

        /// <summary>
        /// static constructor that fills the static fields.
        /// </summary>
        static Project()
        {
            // Runs once, before the first Project is created or any static member is used, so the
            // shared typeRulesList gets its five rules exactly one time; each further CreateRules
            // call would append the same rules again for every project. CreateRules adds a
            // PLC-count rule, a raster rule and three duplicate-address rules. Four carry
            // RuleSeverity.Warn; the raster rule uses the DelegateRule constructor without a
            // severity, so its severity is whatever that constructor sets.
            CreateRules();
        }

        #endregion CLASSMETHODS

        #region PUBLIC METHODS
        /// <summary>
        /// creates a new Project object
        /// </summary>
        /// <param name="type">Sub type of product</param>
        /// <param name="projectName"></param>
        /// <param name="projectDescription"></param>
        /// <param name="projectStoragePath"></param>
        public Project(ProductTypeEnum type, string projectName, string projectDescription, string projectStoragePath)
            : base(type, projectName, projectDescription, projectStoragePath)
        {
            // Project type and message categories are set before the tree model director is
            // created and before any entity is added, so both already exist when the director
            // receives this instance.
            projectType = ProjectTypeEnum.UserProject;
            MessageCategories.CreateDefaultMessageCategories();

            // The director is created while construction is still under way: the default tasks and
            // the CheckRules call come after it, so anything it reads from this instance at this
            // moment does not yet include them.
            treeModelDirector = new TreeModelDirector(this);

            // default tasks
            BackupFullTask backupFullTask = new BackupFullTask();
            // Each default task is activated, given a first execution time and a period, and then
            // handed to AddEntity. The first execution times fall at hours 1, 2, 0, 3 and 4 for
            // the full backup, differential backup, log backup, swap-out and median tasks.
            backupFullTask.Activate = true;
            // Alzheimer is set to true for the three backup tasks and the swap-out task, and to
            // false only for the median-day task below.
            backupFullTask.TimeTrigger.Alzheimer = true;
            backupFullTask.TimeTrigger.FirstExecutionDate = new DateTime(2000, 1, 2, 1, 0, 0, DateTimeKind.Local);
            // The full backup runs weekly, while the differential backup runs daily and the log
            // backup hourly.
            backupFullTask.TimeTrigger.PeriodType = PeriodTypeEnum.RunWeekly;
            // AddEntity is the only place this constructor passes the task on; nothing else here
            // keeps a reference to it.
            AddEntity(backupFullTask);

            // The differential backup follows the same pattern as the full backup, but with a
            // daily period and a different first execution hour.
            BackupDiffTask backupDiffTask = new BackupDiffTask();
            backupDiffTask.Activate = true;
            backupDiffTask.TimeTrigger.Alzheimer = true;
            backupDiffTask.TimeTrigger.FirstExecutionDate = new DateTime(2000, 1, 1, 2, 0, 0, DateTimeKind.Local);
            backupDiffTask.TimeTrigger.PeriodType = PeriodTypeEnum.RunDaily;
            AddEntity(backupDiffTask);

            // The log backup starts at hour 0 and repeats hourly, the shortest period of the five
            // default tasks.
            BackupLogTask backupLogTask = new BackupLogTask();
            backupLogTask.Activate = true;
            backupLogTask.TimeTrigger.Alzheimer = true;
            backupLogTask.TimeTrigger.FirstExecutionDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);
            backupLogTask.TimeTrigger.PeriodType = PeriodTypeEnum.RunHourly;
            AddEntity(backupLogTask);

            // The swap-out task runs daily, one hour after the differential backup's first
            // execution hour.
            ArchiveSwapOutTask archiveSwapOutTask = new ArchiveSwapOutTask();
            archiveSwapOutTask.Activate = true;
            archiveSwapOutTask.TimeTrigger.Alzheimer = true;
            archiveSwapOutTask.TimeTrigger.FirstExecutionDate = new DateTime(2000, 1, 1, 3, 0, 0, DateTimeKind.Local);
            archiveSwapOutTask.TimeTrigger.PeriodType = PeriodTypeEnum.RunDaily;
            AddEntity(archiveSwapOutTask);

            MedianDayTask medianDayTask = new MedianDayTask();
            medianDayTask.Activate = true;
            // Unlike the other four default tasks, the median-day task has Alzheimer set to false.
            medianDayTask.TimeTrigger.Alzheimer = false;
            medianDayTask.TimeTrigger.FirstExecutionDate = new DateTime(2000, 1, 1, 4, 0, 0, DateTimeKind.Local);
            medianDayTask.TimeTrigger.PeriodType = PeriodTypeEnum.RunDaily;
            AddEntity(medianDayTask);
            
            // Rules are checked last, after all default tasks exist, so the first broken-rule
            // state reflects the fully built project.
            CheckRules();
        }

        /// <summary>
        /// Updates this instance with data from another Project instance.
        /// </summary>
        /// <param name="updateFrom"></param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            // Always throws NotSupportedException, whatever element is passed, so a Project can
            // never be updated in place from another element.
            throw new NotSupportedException("The method or operation is not supported for this class.");
        }

        #endregion PUBLIC METHODS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Returns the type of the back end element for this hst element.
        /// </summary>
        [EntityProperty(EntityPropertyEnum.None, true, ControlTypeEnum.TextBox)]
        public override ResourceText TypeName
        {
            get
            {
                // Returns the same static ResourceText for every instance; it is created once from
                // its field initialiser.
                return typeName;
            }
        }

        /// <summary>
        /// Returns if Proect is downloadable. It is downloadable if no broken rule with severity error exists.
        /// </summary>
        public ProjectDownloadableStateEnum DownloadableState
        {
            get
            {
                // The broken rules are read from the collector on each access, so the result
                // follows the latest rule evaluation and nothing is cached here.
                ReadOnlyCollection<BrokenRule> brokenRules = BrokenRulesCollector.GetBrokenRules();

                // An empty collection is downloadable at once; the loop below would reach the same
                // result, so this is only a shortcut.
                if (brokenRules.Count == 0)
                {
                    return ProjectDownloadableStateEnum.Downloadable;
                }

                foreach (BrokenRule rule in brokenRules)
                {
                    // Only severity Error blocks download. Example: two broken rules with
                    // RuleSeverity.Warn, such as a duplicate IP address and too many PLCs, give
                    // Downloadable; add one broken rule with Error, and the loop returns
                    // NotDownloadable_BrokenRules as soon as it reaches it.
                    if (rule.Rule.Severity == RuleSeverity.Error)
                    {
                        return ProjectDownloadableStateEnum.NotDownloadable_BrokenRules;
                    }
                }

                // Reached when broken rules exist but none of them has severity Error.
                return ProjectDownloadableStateEnum.Downloadable;
            }
        }

        #endregion PUBLIC PROPERTIES

        #region PRIVATE METHODS

        /// <summary>
        /// creates all requested treemodels
        /// </summary>
        internal override IList<TreeModel> CreateTreeModels()
        {
            // The list is filled in a fixed order: EDT, hardware, task, medium, tariff,
            // cost-center and message system, seven trees in all. Code that reads the list by
            // position sees them in this order.
            IList<TreeModel> treeModels = new List<TreeModel>();
            // The EDT and hardware trees get the project itself as root data, while the task tree
            // gets TaskRootElement. Each factory result is cast with as, so a tree of another type
            // comes back as null.
            EDTTree edtTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.EDT, ProductType, ProjectTypeEnum.UserProject, this) as EDTTree;
            HardwareTree hardwareTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.HW, ProductType, ProjectTypeEnum.UserProject, this) as HardwareTree;
            TaskTree taskTree = TreeModelFactory.CreateTreeModel(TreeTypeEnum.Task, ProductType, ProjectTypeEnum.UserProject, TaskRootElement) as TaskTree;
            // The message system tree is built directly rather than through the factory, and it
            // receives MessageCategories for both constructor arguments.
            MessageSystemTree messageSystemTree = new MessageSystemTree(MessageCategories, MessageCategories);

            treeModels.Add(edtTree);
            treeModels.Add(hardwareTree);
            treeModels.Add(taskTree);
            // Each call to CreateTreeModels runs CreateDefaultMediumTree, which creates new media
            // and unit objects and registers each one with AddEntity, so every call registers a
            // fresh set.
            treeModels.Add(CreateDefaultMediumTree());
            treeModels.Add(CreateDefaultTariffTree());
            treeModels.Add(CreateDefaultCostcenterTree());
            treeModels.Add(messageSystemTree);

            return treeModels;
        }

        /// <summary>
        /// Creates the medium tree and fills it with four default media: electricity, fluid media
        /// and gases, solid materials, and heat. Each medium is a node under the tree root whose
        /// children are unit nodes, and some of those carry derived-unit children. Every medium and
        /// unit is registered with AddEntity. Base units are also attached to their medium with
        /// AddBaseUnit, while units that name a reference unit, such as kA or MW, are linked only
        /// through that argument and their place in the tree.
        /// </summary>
        private MediumTree CreateDefaultMediumTree()
        {
            MediumTree tree = TreeModelFactory.CreateTreeModel(
                TreeTypeEnum.Medium, ProductType, ProjectTypeEnum.UserProject, new MediumTree.RootData(this)) as MediumTree;

            // All display names are resolved once, in the culture ProjectFactory reports at this
            // moment. Each unit gets the same localised string for both of its name arguments.
            System.Globalization.CultureInfo culture = ProjectFactory.Instance().ActualCultureInfo;

            //Electric supply
            var electricSupplyText = new ResourceText("ProjectDefaultMediumTreeMediumElectricity");
            // The electricity medium is created with MediumTypeEnum.Electricity. The trailing 15
            // is passed unchanged to each of the four media created here.
            Medium electricSupply = new Medium(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), MediumTypeEnum.Electricity, 15);
            AddEntity(electricSupply);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeAmpere");
            // Every unit passed to AddBaseUnit in this method has a null reference unit and factor
            // 1.0, and every unit with a reference unit is kept out of AddBaseUnit. The factors
            // match the amount of the reference unit in one derived unit: 1 kA = 1000 A, and
            // further down 1 W = 0.001 kW.
            CapacityUnit electricSupplyAmpere = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.A, QuantityPrefixEnum.none, "A", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyAmpere);
            AddEntity(electricSupplyAmpere);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeKiloampere");
            CapacityUnit electricSupplyKiloampere = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.A, QuantityPrefixEnum.kilo, "kA", electricSupplyAmpere, 1000.0);
            AddEntity(electricSupplyKiloampere);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeAmperehour");
            // The ampere-hour is a WorkUnit with StandardUnitEnum.Undefined, unlike the kWh work
            // unit below, which uses StandardUnitEnum.Wh.
            WorkUnit electricSupplyAmpereHour = new WorkUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "Ah", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyAmpereHour);
            AddEntity(electricSupplyAmpereHour);

            // A capacity unit and its work unit are linked both ways: the work unit names its
            // capacity unit, and the capacity unit names its work unit and gets FactorToWorkUnit.
            // The same pairing, always with 3600, is repeated for kW and kWh, l/h and l, m³/h and
            // m³, kg/h and kg, and W and Wh.
            electricSupplyAmpereHour.CapacityUnitProp = electricSupplyAmpere;
            electricSupplyAmpere.WorkBaseUnit = electricSupplyAmpereHour;
            electricSupplyAmpere.FactorToWorkUnit = 3600;

            // The medium node is only created here; it is added to the tree root after all
            // electric unit nodes have been attached to it.
            BaseNode node_electricSupplyMedium = new BaseNode(electricSupply);

            BaseNode node_electricSupplyAmpere = new BaseNode(electricSupplyAmpere);
            // The kiloampere is added as the entity itself, not wrapped in a BaseNode, and becomes
            // a child of the ampere node.
            node_electricSupplyAmpere.Add(electricSupplyKiloampere);

            BaseNode node_electricSupplyAmpereHour = new BaseNode(electricSupplyAmpereHour);

            //Voltage
            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeVoltage");
            CapacityUnit electricSupplyVoltage = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.V, QuantityPrefixEnum.none, "V", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyVoltage);
            AddEntity(electricSupplyVoltage);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeKilovoltage");
            CapacityUnit electricSupplyKilovoltage = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.V, QuantityPrefixEnum.kilo, "kV", electricSupplyVoltage, 1000.0);
            AddEntity(electricSupplyKilovoltage);

            BaseNode node_electricSupplyVoltage = new BaseNode(electricSupplyVoltage);
            node_electricSupplyVoltage.Add(electricSupplyKilovoltage);
            // Child order under the electricity node follows the Add calls, not the order in which
            // the units were created: voltage, kWh, kW, Ah, ampere, VA, var, and then the five
            // unitless units.
            node_electricSupplyMedium.Add(node_electricSupplyVoltage);

            //electric Power
            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeKiloWatt");
            // For electric power the base unit is the kilowatt, so W and MW are expressed relative
            // to kW with factors 0.001 and 1000; in the heat branch further down, the watt is the
            // base instead.
            CapacityUnit electricSupplyKiloWatt = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.W, QuantityPrefixEnum.kilo, "kW", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyKiloWatt);
            AddEntity(electricSupplyKiloWatt);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeWatt");
            CapacityUnit electricSupplyWatt = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.W, QuantityPrefixEnum.none, "W", electricSupplyKiloWatt, 0.001);
            AddEntity(electricSupplyWatt);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeMegaWatt");
            CapacityUnit electricSupplyMegaWatt = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.W, QuantityPrefixEnum.mega, "MW", electricSupplyKiloWatt, 1000.0);
            AddEntity(electricSupplyMegaWatt);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeKiloWattHour");
            // kWh is likewise the base work unit here, with Wh at 0.001 and MWh at 1000 of it.
            WorkUnit electricSupplyKiloWattHour = new WorkUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.kilo, "kWh", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyKiloWattHour);
            electricSupplyKiloWatt.WorkBaseUnit = electricSupplyKiloWattHour;
            AddEntity(electricSupplyKiloWattHour);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeWattHour");
            WorkUnit electricSupplyWattHour = new WorkUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.none, "Wh", electricSupplyKiloWattHour, 0.001);
            AddEntity(electricSupplyWattHour);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeMegaWattHour");
            WorkUnit electricSupplyMegaWattHour = new WorkUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.mega, "MWh", electricSupplyKiloWattHour, 1000.0);
            AddEntity(electricSupplyMegaWattHour);

            electricSupplyKiloWattHour.CapacityUnitProp = electricSupplyKiloWatt;
            electricSupplyKiloWatt.WorkBaseUnit = electricSupplyKiloWattHour;
            electricSupplyKiloWatt.FactorToWorkUnit = 3600;

            BaseNode node_electricSupplyKiloWatt = new BaseNode(electricSupplyKiloWatt);
            node_electricSupplyKiloWatt.Add(electricSupplyWatt);
            node_electricSupplyKiloWatt.Add(electricSupplyMegaWatt);

            BaseNode node_electricSupplyKiloWattHour = new BaseNode(electricSupplyKiloWattHour);
            node_electricSupplyKiloWattHour.Add(electricSupplyWattHour);
            node_electricSupplyKiloWattHour.Add(electricSupplyMegaWattHour);

            node_electricSupplyMedium.Add(node_electricSupplyKiloWattHour);
            node_electricSupplyMedium.Add(node_electricSupplyKiloWatt);

            node_electricSupplyMedium.Add(node_electricSupplyAmpereHour);
            node_electricSupplyMedium.Add(node_electricSupplyAmpere);

            //electric apparent power
            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeVoltageAmpere");
            CapacityUnit electricSupplyVoltageAmpere = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.VA, QuantityPrefixEnum.none, "VA", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyVoltageAmpere);
            AddEntity(electricSupplyVoltageAmpere);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeKiloVoltageAmpere");
            CapacityUnit electricSupplyKiloVoltageAmpere = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.VA, QuantityPrefixEnum.kilo, "kVA", electricSupplyVoltageAmpere, 1000.0);
            AddEntity(electricSupplyKiloVoltageAmpere);

            BaseNode node_electricSupplyVoltageAmpere = new BaseNode(electricSupplyVoltageAmpere);
            node_electricSupplyVoltageAmpere.Add(electricSupplyKiloVoltageAmpere);
            node_electricSupplyMedium.Add(node_electricSupplyVoltageAmpere);

            //electric reactive power
            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeVoltageAmpereReaktiv");
            // Reactive power reuses StandardUnitEnum.VA and differs from apparent power only in
            // its symbols var, kvar and Mvar. Mvar gets factor 1000000 relative to var, so 2 Mvar
            // corresponds to 2,000,000 var.
            CapacityUnit electricSupplyVoltageAmpereReaktiv = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.VA, QuantityPrefixEnum.none, "var", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyVoltageAmpereReaktiv);
            AddEntity(electricSupplyVoltageAmpereReaktiv);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeKiloVoltageAmpereReaktiv");
            CapacityUnit electricSupplyKiloVoltageAmpereReaktiv = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.VA, QuantityPrefixEnum.kilo, "kvar", electricSupplyVoltageAmpereReaktiv, 1000.0);
            AddEntity(electricSupplyKiloVoltageAmpereReaktiv);
            
            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeMegaVoltageAmpereReaktiv");
            CapacityUnit electricSupplyMegaVoltageAmpereReaktiv = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.VA, QuantityPrefixEnum.mega, "Mvar", electricSupplyVoltageAmpereReaktiv, 1000000);
            AddEntity(electricSupplyMegaVoltageAmpereReaktiv);

            BaseNode node_electricSupplyVoltageAmpereReaktiv = new BaseNode(electricSupplyVoltageAmpereReaktiv);
            node_electricSupplyVoltageAmpereReaktiv.Add(electricSupplyKiloVoltageAmpereReaktiv);
            node_electricSupplyVoltageAmpereReaktiv.Add(electricSupplyMegaVoltageAmpereReaktiv);
            node_electricSupplyMedium.Add(node_electricSupplyVoltageAmpereReaktiv);

            //electric power factor
            electricSupplyText = new ResourceText("ProjectDefaultMediumTreePowerFactor");
            // The power factor and cos phi units are both unitless with empty symbols, so only
            // their localised names tell them apart.
            CapacityUnit electricSupplyPowerFactor = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Unitless, QuantityPrefixEnum.none, "", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyPowerFactor);
            AddEntity(electricSupplyPowerFactor);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeCosPhi");
             CapacityUnit electricSupplyCosPhi = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Unitless, QuantityPrefixEnum.none, "", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyCosPhi);
            AddEntity(electricSupplyCosPhi);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeTotalHarmonicDistortion");
             // The three harmonic units are all StandardUnitEnum.Unitless but carry the symbols %,
             // % and A, and each is its own base unit with no derived units.
             CapacityUnit electricSupplyTotalHarmonicDistortion = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Unitless, QuantityPrefixEnum.none, "%", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyTotalHarmonicDistortion);
            AddEntity(electricSupplyTotalHarmonicDistortion);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeTotalHarmonicsVoltage");
            CapacityUnit electricSupplyTotalHarmonicsVoltage = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Unitless, QuantityPrefixEnum.none, "%", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyTotalHarmonicsVoltage);
            AddEntity(electricSupplyTotalHarmonicsVoltage);

            electricSupplyText = new ResourceText("ProjectDefaultMediumTreeTotalHarmonicCurrents");
            CapacityUnit electricSupplyTotalHarmonicCurrents = new CapacityUnit(electricSupplyText.GetText(culture), electricSupplyText.GetText(culture), StandardUnitEnum.Unitless, QuantityPrefixEnum.none, "A", null, 1.0);
            electricSupply.AddBaseUnit(electricSupplyTotalHarmonicCurrents);
            AddEntity(electricSupplyTotalHarmonicCurrents);

            // The variable is reused, but each assignment creates a separate BaseNode, so five
            // distinct children go directly under the medium node.
            BaseNode node_electricSupplyPowerFactor = new BaseNode(electricSupplyPowerFactor);
            node_electricSupplyMedium.Add(node_electricSupplyPowerFactor);

            node_electricSupplyPowerFactor = new BaseNode(electricSupplyCosPhi);
            node_electricSupplyMedium.Add(node_electricSupplyPowerFactor);

            node_electricSupplyPowerFactor = new BaseNode(electricSupplyTotalHarmonicDistortion);
            node_electricSupplyMedium.Add(node_electricSupplyPowerFactor);

            node_electricSupplyPowerFactor = new BaseNode(electricSupplyTotalHarmonicsVoltage);
            node_electricSupplyMedium.Add(node_electricSupplyPowerFactor);

            node_electricSupplyPowerFactor = new BaseNode(electricSupplyTotalHarmonicCurrents);
            node_electricSupplyMedium.Add(node_electricSupplyPowerFactor);

            // Only now does the electricity medium, with all its unit nodes, go under the tree
            // root.
            tree.Root.Add(node_electricSupplyMedium);

            //Fluid Media / Gases
            var fluid_GasesText = new ResourceText("ProjectDefaultMediumTreeMediumFluidMediaGases");
            // The fluid media and gases medium is created with MediumTypeEnum.Water.
            Medium fluidGases = new Medium(fluid_GasesText.GetText(culture), fluid_GasesText.GetText(culture), MediumTypeEnum.Water, 15);            
            AddEntity(fluidGases);

            fluid_GasesText = new ResourceText("ProjectDefaultMediumTreeVolumeLiter");
            // Liter and cubic meter are separate base work units, each paired with its own
            // per-hour capacity unit. No reference unit links l and m³, so no conversion between
            // them is defined here.
            WorkUnit fluidGasVolumeLiter = new WorkUnit(fluid_GasesText.GetText(culture), 
                fluid_GasesText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "l", null, 1.0);
            fluidGases.AddBaseUnit(fluidGasVolumeLiter);
            AddEntity(fluidGasVolumeLiter);

            fluid_GasesText = new ResourceText("ProjectDefaultMediumTreeVolumeLiterPerHour");
            CapacityUnit fluidGasVolumeLiterPerHour = new CapacityUnit(fluid_GasesText.GetText(culture), 
                fluid_GasesText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "l/h", null, 1.0);
            fluidGasVolumeLiterPerHour.FactorToWorkUnit = 3600;
            fluidGases.AddBaseUnit(fluidGasVolumeLiterPerHour);
            AddEntity(fluidGasVolumeLiterPerHour);


            fluid_GasesText = new ResourceText("ProjectDefaultMediumTreeVolumeCubicMeter");
            WorkUnit fluidGasVolumeCubicMeter = new WorkUnit(fluid_GasesText.GetText(culture), 
                fluid_GasesText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "m³", null, 1.0);
            fluidGases.AddBaseUnit(fluidGasVolumeCubicMeter);
            AddEntity(fluidGasVolumeCubicMeter);

            fluid_GasesText = new ResourceText("ProjectDefaultMediumTreeVolumeCubicMeterPerHour");
            CapacityUnit fluidGasVolumeCubicMeterPerHour = new CapacityUnit(fluid_GasesText.GetText(culture), 
                fluid_GasesText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "m³/h", null, 1.0);
            fluidGasVolumeCubicMeterPerHour.FactorToWorkUnit = 3600;
            fluidGases.AddBaseUnit(fluidGasVolumeCubicMeterPerHour);
            AddEntity(fluidGasVolumeCubicMeterPerHour);

            fluidGasVolumeLiter.CapacityUnitProp = fluidGasVolumeLiterPerHour;
            fluidGasVolumeLiterPerHour.WorkBaseUnit = fluidGasVolumeLiter;

            fluidGasVolumeCubicMeter.CapacityUnitProp = fluidGasVolumeCubicMeterPerHour;
            fluidGasVolumeCubicMeterPerHour.WorkBaseUnit = fluidGasVolumeCubicMeter;

            // The node variables named after electricity are reused for the fluid, solid and heat
            // media; from here on they only hold new nodes for each medium.
            node_electricSupplyMedium = new BaseNode(fluidGases);

            node_electricSupplyKiloWatt = new BaseNode(fluidGasVolumeLiter);
            node_electricSupplyAmpereHour = new BaseNode(fluidGasVolumeLiterPerHour);
            // The fluid node receives its children in the order l, l/h, m³, m³/h, with no derived
            // units under any of them.
            node_electricSupplyMedium.Add(node_electricSupplyKiloWatt);
            node_electricSupplyMedium.Add(node_electricSupplyAmpereHour);

            node_electricSupplyKiloWatt = new BaseNode(fluidGasVolumeCubicMeter);
            node_electricSupplyAmpereHour = new BaseNode(fluidGasVolumeCubicMeterPerHour);
            node_electricSupplyMedium.Add(node_electricSupplyKiloWatt);
            node_electricSupplyMedium.Add(node_electricSupplyAmpereHour);

            tree.Root.Add(node_electricSupplyMedium);
            
            //Solid Materials
            var solidText = new ResourceText("ProjectDefaultMediumTreeMediumSolidMaterials");
            Medium fluidSolids = new Medium(solidText.GetText(culture), solidText.GetText(culture), MediumTypeEnum.Solid, 15);            
            AddEntity(fluidSolids);

            solidText = new ResourceText("ProjectDefaultMediumTreeKiloGram");
            // Kilogram is the base work unit and tonne is derived from it with factor 1000, so 3 t
            // corresponds to 3000 kg; kg/h and t/h follow the same pattern for capacity.
            WorkUnit fluidMaterialMass = new WorkUnit(
                solidText.GetText(culture), solidText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "kg", null, 1.0);
            AddEntity(fluidMaterialMass);
            fluidSolids.AddBaseUnit(fluidMaterialMass);    

            solidText = new ResourceText("ProjectDefaultMediumTreeTonne");
            WorkUnit fluidMaterialMassTon = new WorkUnit(
                solidText.GetText(culture), solidText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "t", fluidMaterialMass, 1000.0);
            AddEntity(fluidMaterialMassTon);
            
            solidText = new ResourceText("ProjectDefaultMediumTreeKiloGramPerHout");
            CapacityUnit fluidMaterialMassPerHour = new CapacityUnit(solidText.GetText(culture), 
                solidText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "kg/h", null, 1.0);
            AddEntity(fluidMaterialMassPerHour);
            fluidSolids.AddBaseUnit(fluidMaterialMassPerHour);    

            solidText = new ResourceText("ProjectDefaultMediumTreeTonnePerHour");
            CapacityUnit fluidMaterialMassTonPerHour = new CapacityUnit(solidText.GetText(culture), 
                solidText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "t/h", fluidMaterialMassPerHour, 1000.0);
            AddEntity(fluidMaterialMassTonPerHour);
  
            fluidMaterialMass.CapacityUnitProp = fluidMaterialMassPerHour;
            fluidMaterialMassPerHour.WorkBaseUnit = fluidMaterialMass;
            fluidMaterialMassPerHour.FactorToWorkUnit = 3600;

            node_electricSupplyMedium = new BaseNode(fluidSolids);
            node_electricSupplyKiloWatt = new BaseNode(fluidMaterialMass);
            node_electricSupplyKiloWatt.Add(fluidMaterialMassTon);
            node_electricSupplyAmpereHour = new BaseNode(fluidMaterialMassPerHour);
            node_electricSupplyAmpereHour.Add(fluidMaterialMassTonPerHour);
            // The solid medium node holds the kg node with t under it, followed by the kg/h node
            // with t/h under it.
            node_electricSupplyMedium.Add(node_electricSupplyKiloWatt);
            node_electricSupplyMedium.Add(node_electricSupplyAmpereHour);

            tree.Root.Add(node_electricSupplyMedium);

            //Heat
            var heatText = new ResourceText("ProjectDefaultMediumTreeMediumHeat");
            Medium heat = new Medium(heatText.GetText(culture), heatText.GetText(culture), MediumTypeEnum.Heat, 15);            
            AddEntity(heat); 
            
            heatText = new ResourceText("ProjectDefaultMediumTreeCelsius");
            // Temperature uses °C as its base capacity unit and K as a unit derived from it with
            // factor 1.0; no work unit is paired with °C.
            CapacityUnit heatDegCentigrade = new CapacityUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "°C", null, 1.0);
            heat.AddBaseUnit(heatDegCentigrade);
            AddEntity(heatDegCentigrade);

            heatText = new ResourceText("ProjectDefaultMediumTreeTemperatureDifference");
            CapacityUnit heatDegKelvin = new CapacityUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.Undefined, QuantityPrefixEnum.none, "K", heatDegCentigrade, 1.0);
            AddEntity(heatDegKelvin);


            heatText = new ResourceText("ProjectDefaultMediumTreeWattHeat");
            // For heat the watt is the base capacity unit and kW is derived from it with factor
            // 1000, the reverse of the electric power branch.
            CapacityUnit heatWatt = new CapacityUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.W, QuantityPrefixEnum.none, "W", null, 1.0);
            heat.AddBaseUnit(heatWatt);
            AddEntity(heatWatt);

            heatText = new ResourceText("ProjectDefaultMediumTreeKiloWattHeat");
            CapacityUnit heatKiloWatt = new CapacityUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.W, QuantityPrefixEnum.kilo, "kW", heatWatt, 1000.0);
            AddEntity(heatKiloWatt);

            heatText = new ResourceText("ProjectDefaultMediumTreeWattHourHeat");
            WorkUnit heatWattHour = new WorkUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.none, "Wh", null, 1.0);
            heat.AddBaseUnit(heatWattHour);
            heatWattHour.CapacityUnitProp = heatWatt;
            AddEntity(heatWattHour);

            heatText = new ResourceText("ProjectDefaultMediumTreeKiloWattHourHeat");
            // kWh, MWh and kWY are all derived from Wh, with factors 1000, 1000000 and 8760000;
            // for example, 2 MWh corresponds to 2,000,000 Wh.
            WorkUnit heatKiloWattHour = new WorkUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.kilo, "kWh", heatWattHour, 1000.0);
            AddEntity(heatKiloWattHour);

            heatText = new ResourceText("ProjectDefaultMediumTreeMegaWattHourHeat");
            WorkUnit heatMegaWattHour = new WorkUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.kilo, "MWh", heatWattHour, 1000000.0);
            AddEntity(heatMegaWattHour);

            heatText = new ResourceText("ProjectDefaultMediumTreeKiloWattYearHeat");
            WorkUnit heatKiloWattYear = new WorkUnit(heatText.GetText(culture), 
                heatText.GetText(culture), StandardUnitEnum.Wh, QuantityPrefixEnum.kilo, "kWY", heatWattHour, 8760000.0);
            AddEntity(heatKiloWattYear);

            heatWattHour.CapacityUnitProp = heatWatt;
            heatWatt.WorkBaseUnit = heatWattHour;
            heatWatt.FactorToWorkUnit = 3600;
            // The heat medium node gets, in order, the °C node with K, the Wh node with kWh, MWh
            // and kWY, and the W node with kW.
            node_electricSupplyMedium = new BaseNode(heat);
            node_electricSupplyKiloWatt = new BaseNode(heatDegCentigrade);
            node_electricSupplyKiloWatt.Add(heatDegKelvin);
            node_electricSupplyAmpereHour = new BaseNode(heatWatt);
            node_electricSupplyAmpereHour.Add(heatKiloWatt);
            node_electricSupplyMedium.Add(node_electricSupplyKiloWatt);
            var heatTreeMeters = new BaseNode(heatWattHour);
            heatTreeMeters.Add(heatKiloWattHour);
            heatTreeMeters.Add(heatMegaWattHour);
            heatTreeMeters.Add(heatKiloWattYear);
            node_electricSupplyMedium.Add(heatTreeMeters);
            node_electricSupplyMedium.Add(node_electricSupplyAmpereHour);

            tree.Root.Add(node_electricSupplyMedium);
            
            // Returns the tree with its four medium nodes under the root; the media and units were
            // already registered with the project as they were created.
            return tree;
        }
		
        /// <summary>
        /// Creates the tariff tree from a TariffTree.RootData built around this project; unlike the
        /// medium tree, it adds no default entities.
        /// </summary>
        private TariffTree CreateDefaultTariffTree()
        {
            TariffTree tree = TreeModelFactory.CreateTreeModel(
                TreeTypeEnum.Tariff, ProductType, ProjectTypeEnum.UserProject, new TariffTree.RootData(this)) as TariffTree;

            return tree;
        }

        /// <summary>
        /// Creates the cost-center tree with CostcenterRootElement as root data, again without
        /// default content.
        /// </summary>
        private CostcenterTree CreateDefaultCostcenterTree()
        {
            CostcenterTree tree = TreeModelFactory.CreateTreeModel(
                TreeTypeEnum.Costcenter, ProductType, ProjectTypeEnum.UserProject, this.CostcenterRootElement) as CostcenterTree;

            return tree;
        }

        /// <summary>
        /// Add the type rules to the collection given as parameter.
        /// </summary>
        /// <param name="rulesToCheck"></param>
        protected override void AddTypeRules(RulesList rulesToCheck)
        {
            // base adds all rules that are part of the back end basics before the sub type rules
            base.AddTypeRules(rulesToCheck);

            // and now add the sub type rules
            rulesToCheck.AddRange(typeRulesList);
        }

        /// <summary>
        /// creates all instances of delegate rules to do the plausibility tests
        /// </summary>
        private static void CreateRules()
        {
            // Add rules for PLCList
            typeRulesList.Add(new DelegateRule(
                    "PLCList",
                    "ProjectRuleNumberOfPLCMustNotGreaterThanMaxAllowed",
                    CheckNumberOfPLC,
                    RuleSeverity.Warn));

            // Rule for checking max Number of Raster Values
            typeRulesList.Add(new DelegateRule(
                    "rasterValue",
                    "ExceptionTooMuchRasterValues",
                    CheckMaxNumRasterValues));

            // Rule for checking ip adress
            typeRulesList.Add(new DelegateRule(
                    "IPAddress",
                    "ExceptionIdentIPAddress",
                    CheckIPAddress,
                    RuleSeverity.Warn));

            // Rule for checking Profibus adress
            typeRulesList.Add(new DelegateRule(
                    "ProfibusAddress",
                    "ExceptionIdentProfibusAddress",
                    CheckProfibusAddress,
                    RuleSeverity.Warn));

            // Rule for checking RS485 adress
            typeRulesList.Add(new DelegateRule(
                    "RS485Adress",
                    "ExceptionIdentRS485Address",
                    CheckRS485Address,
                    RuleSeverity.Warn));
        }

        /// <summary>
        ///  delegate must match DelegateRule.DelegateValidate, see that delegate type
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckNumberOfPLC(object entity)
        {
            // The entity must be a Project, because the result of the as-cast is used without a
            // null check.
            Project proj = entity as Project;

            // The limit is inclusive: with MAXNUMBEROFPLC at 10, a list of 10 PLCs passes and 11
            // fails this warning rule.
            if (proj.PLCList.Count > MAXNUMBEROFPLC)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///  delegate must match DelegateRule.DelegateValidate, see that delegate type
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckMaxNumRasterValues(object entity)
        {
            // As with the other checks, the entity must be a Project, since GetListOfRasters is
            // called on the cast result directly.
            Project project = entity as Project;

            ReadOnlyCollection<int> listOfRasters = project.GetListOfRasters();

            int numberOfEmptyRaster = 0;

            // Caution: Raster value know not _only_ if a device is used in energy management but each device has own raster value.
            foreach (int rasterValue in listOfRasters)
            {
                // Zero values are counted only so that they can be excluded; only non-zero raster
                // values count toward the limit.
                if (rasterValue == 0)
                {
                    numberOfEmptyRaster++;
                }
            }

            // Example: rasters 0, 15, 0, 60 and 15 give 5 − 2 = 3 counted values. Duplicates are
            // not merged, so both 15s count. The rule fails only if this number exceeds
            // ProjectBase.MAXNUMBEROFRASTERVALUES.
            if ((listOfRasters.Count - numberOfEmptyRaster) > ProjectBase.MAXNUMBEROFRASTERVALUES)
            {
                return false; // The Maximum number of raster values is exceeded.
            }

            return true;
        }

        /// <summary>
        ///  delegate must match DelegateRule.DelegateValidate, see that delegate type
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckIPAddress(object entity)
        {
            Project proj = entity as Project;

            // Fill array of list of IP-Addresses from all measuring devices
            List<string> listOfIPAddresses = new List<string>();

            // Only measuring devices that have a DeviceConfig, a ParameterProvider and a
            // ParamIpAddress parameter take part; all others are skipped rather than failing the
            // rule.
            foreach (MeasuringDevice module in proj.MeasuringDeviceList.Values)
            {
                if (module.DeviceConfig != null && module.DeviceConfig.ParameterProvider != null)
                {
                    IDeviceParameter param = null;
                    if (module.DeviceConfig.ParameterProvider.TryGetParameter("ParamIpAddress", out param))
                    {
                        // Duplicates are found by exact string comparison of ValueString, so two
                        // different spellings of one address count as different. The first repeat
                        // ends the scan with false. Example: values x, y, x fail on the third
                        // device, while x, y, z pass.
                        if (listOfIPAddresses.Contains(param.ValueString))
                        {
                            return false; // ExceptionIdentIPAddress
                        }
                        else
                        {
                            listOfIPAddresses.Add(param.ValueString);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///  delegate must match DelegateRule.DelegateValidate, see that delegate type
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckProfibusAddress(object entity)
        {
            Project proj = entity as Project;

            List<string> listOfPBAddresses = new List<string>();

            // Unlike the IP check, this scans DeviceModuleList and reads DeviceModuleConfig,
            // looking for a parameter keyed ProfibusAddress.
            foreach (DeviceModule module in proj.DeviceModuleList.Values)
            {
                if (module.DeviceModuleConfig != null && module.DeviceModuleConfig.ParameterProvider != null)
                {
                    IDeviceParameter param = null;
                    if (module.DeviceModuleConfig.ParameterProvider.TryGetParameter("ProfibusAddress", out param))
                    {
                        if (listOfPBAddresses.Contains(param.ValueString))
                        {
                            return false; // ExceptionIdentProfibusAddress;
                        }
                        else
                        {
                            listOfPBAddresses.Add(param.ValueString);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///  delegate must match DelegateRule.DelegateValidate, see that delegate type
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static bool CheckRS485Address(object entity)
        {
            Project proj = entity as Project;

            List<string> listOfRS485Addresses = new List<string>();

            foreach (DeviceModule module in proj.DeviceModuleList.Values)
            {
                if (module.DeviceModuleConfig != null && module.DeviceModuleConfig.ParameterProvider != null)
                {
                    IDeviceParameter param = null;
                    // Same pattern as the Profibus check over the same modules, but with the
                    // parameter key Address; a module holding both parameters is checked by both
                    // rules independently.
                    if (module.DeviceModuleConfig.ParameterProvider.TryGetParameter("Address", out param))
                    {
                        if (listOfRS485Addresses.Contains(param.ValueString))
                        {
                            return false; // ExceptionIdentRS485Address;
                        }
                        else
                        {
                            listOfRS485Addresses.Add(param.ValueString);
                        }
                    }
                }
            }

            // Also returns true when no module carries the parameter, including when the module
            // list is empty.
            return true;
        }

        private TreeModel GetProjectionTree(TreeTypeEnum treeType)
        {
            // Wraps the director's tree of the given type in a new ProjectionTree on every call,
            // so repeated calls return separate wrapper objects.
            return new ProjectionTree(TreeModelDirector.GetTreeModel(treeType));
        }

        /// <summary>
        /// Marks the project as downloaded and stores the version of the project on the server.
        /// </summary>
        /// <param name="serverProjectVersion"></param>
        public void ProjectIsDownloaded(int serverProjectVersion)
        {
            // Sets the downloaded flag and stores the version the server reports. It does not
            // consult DownloadableState, so whether a download was allowed is decided by the
            // caller.
            Downloaded = true;
            this.ServerVersion = serverProjectVersion;
        }
        #endregion PRIVATE METHODS
    }
}
