/*
 * Writes a set of trip curve parameters to a 3WL device in two phases. Parameter holds
 * property/value pairs. Execute first sends every entry that is an address through a command
 * executor obtained from the master. It then patches each entry that is a compound element into
 * its compound by reading the compound, overwriting that element's bytes and writing the compound
 * back. The progress bar gives the first phase 70 % and the second 30 %, and a problematic status
 * after the first phase ends the action before the second.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Parameter;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The download trip curve parameter.
    /// </summary>
    public class DownloadTripCurveParameter : Sentron3WLDeviceAction, IDownloadTripCurveParameter
    {
        #region Public Properties

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        public List<Tuple<IProperty, object>> Parameter { get; private set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadTripCurveParameter"/> class.
        /// </summary>
        /// <param name="device">
        /// The device on which this action is executed
        /// </param>
        /// <param name="actionText">
        /// The action text.
        /// </param>
        public DownloadTripCurveParameter(Device device, string actionText)
            : base(device, actionText)
        {
            // Starts empty with room for six entries and is filled before Execute; the list still
            // grows past six.
            this.Parameter = new List<Tuple<IProperty, object>>(6);
        }
        #endregion

        #region Methods

        /// <summary>
        /// verifies that the action should be executed
        /// </summary>
        /// <returns>
        /// The confirmation.
        /// </returns>
        protected override bool Confirmation()
        {
            // Write protection is checked first, so the standard confirmation is never shown when
            // that check fails.
            if (!this.CheckWriteProtection())
            {
                return false;
            }
            return this.StandardConfirmation();
        }

        /// <summary>
        /// Execute method
        /// </summary>
        public override void Execute()
        {
            // A password-protected action requests the small parameter set; otherwise the large
            // parameter set is requested.
            var typeOfRequest = (RequestTypeEnum)(this.PasswordProtected ? ((int)RequestTypeEnum.ChangeSmallParameterSet) : ((int)RequestTypeEnum.ChangeLargeParameterSet));
            // Only properties that implement IAddress go to the executor; compound elements are
            // handled later by read-modify-write.
            var dataAddressesAsArray = this.Parameter.Select(x => x.Item1).OfType<IAddress>().ToArray();

            var commandExecutor = this.Master.GetExecutor(typeOfRequest, this, dataAddressesAsArray);
            // Each executor step advances the bar by an equal share of 70 %; for example, 7 steps
            // give 10 % each.
            var step = Convert.ToDouble(70) / Convert.ToDouble(commandExecutor.NumberOfSteps);

            while (commandExecutor.Step())
            {
                System.Threading.Thread.Sleep(200);
                this.ProgressBarDialog.PerformStep(step);
            }

            // Pins the bar at exactly 70 %, whatever rounding the per-step increments left.
            this.ProgressBarDialog.SetCurrentProgress(70, string.Empty);
            // Status is updated only when the executor produced a result; with no result the
            // earlier status stands.
            if (commandExecutor.Result.HasValue)
            {
                this.Status.SetFromCallStateEnum(commandExecutor.Result.Value);
            }
            if (this.Status.IsProblematic)
            {
                return;
            }

            // Elements are grouped by the compound they belong to, so each compound is read and
            // written once even when several parameters share it.
            var groupByCompoundId = this.Parameter.Select(x => x.Item1).OfType<ICompoundElement>().GroupBy(y => y.Compound).ToList();
            // The compound groups fill the remaining 70–100 %, shared equally across the groups,
            // before the bar is set to 100.
            step = groupByCompoundId.Any() ? (30.0 / groupByCompoundId.Count()) : 30;

            foreach (var group in groupByCompoundId)
            {
                // Waits 3.5 s before each compound is read.
                System.Threading.Thread.Sleep(3500);
                var itsProperty = group.First().Compound;
                ushort[] transportvalues;
                // A failed read stops all remaining groups, but the bar is still set to 100
                // afterwards.
                if (!this.ReceiveFromDevice(itsProperty, out transportvalues))
                {
                    break;
                }

                var bytes = Properties.TypeConverters.TransportValueConverter.TransportValueToCrumbs(transportvalues);

                // Each element overwrites ByteCount bytes starting at ByteOffset with its Content,
                // and bytes not covered by any element keep the values just read; for example,
                // offset 4 with count 2 replaces bytes 4 and 5.
                foreach (var item in group)
                {
                    for (int i = 0; i < item.ByteCount; i++)
                    {
                        bytes[item.ByteOffset + i] = item.Content[i];
                    }
                }

                var command = new ActionCommand(Properties.TypeConverters.TransportValueConverter.CrumbsToTransportValue(bytes));
                // A failed write also stops the remaining groups.
                if (!this.SendToDevice(itsProperty, command))
                {
                    break;
                }

                this.ProgressBarDialog.PerformStep(step);
            }

            this.ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }

        #endregion
    }
}
