using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;


namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages
{
    /// <summary>
    /// This class provides the available place holders in the message mechanism as READONLY static members.
    /// </summary>
    [Serializable]
    public class PlaceHolder
    {
        #region Fields
        /// <summary>
        /// The description of the placeholder, used in the GUI.
        /// </summary>
        private ResourceText description;
        /// <summary>
        /// The token which is used in the text replacement mechanism.
        /// </summary>
        private string placeHolderToken;
        #endregion Fields

        #region Properties

        #region Public
        /// <summary>
        /// Gets the available place holders as READONLY dictionary, empty dictionary if no place holders available.
        /// The key is the placeholder token and the value is the instance of the placeholder.
        /// </summary>
        public static ReadOnlyDictionary<string, PlaceHolder> AvailablePlaceHolders
        {
            // A new dictionary is built on every call; each token must be unique, or Add throws.
            get 
            {
                Dictionary<string, PlaceHolder> placeHolders = new Dictionary<string, PlaceHolder>();
                placeHolders.Add(PlaceHolder.DeviceNetwork.PlaceHolderToken, PlaceHolder.DeviceNetwork);
                placeHolders.Add(PlaceHolder.DeviceName.PlaceHolderToken, PlaceHolder.DeviceName);
                placeHolders.Add(PlaceHolder.MeasuringPointName.PlaceHolderToken, PlaceHolder.MeasuringPointName);
                placeHolders.Add(PlaceHolder.MeasurementLimitValue.PlaceHolderToken, PlaceHolder.MeasurementLimitValue);
                placeHolders.Add(PlaceHolder.MeasurementValue.PlaceHolderToken, PlaceHolder.MeasurementValue);
                placeHolders.Add(PlaceHolder.UserName.PlaceHolderToken, PlaceHolder.UserName);
                placeHolders.Add(PlaceHolder.ArchivePartitions.PlaceHolderToken, PlaceHolder.ArchivePartitions);
                placeHolders.Add(PlaceHolder.ArchivePartitionsLimitValue.PlaceHolderToken, PlaceHolder.ArchivePartitionsLimitValue);
                placeHolders.Add(PlaceHolder.GrantedLicencePoints.PlaceHolderToken, PlaceHolder.GrantedLicencePoints);
                placeHolders.Add(PlaceHolder.ConsumedLicencePoints.PlaceHolderToken, PlaceHolder.ConsumedLicencePoints);
                placeHolders.Add(PlaceHolder.AddOnName.PlaceHolderToken, PlaceHolder.AddOnName);
                placeHolders.Add(PlaceHolder.DownloadState.PlaceHolderToken, PlaceHolder.DownloadState);
                return ReadOnlyDictionary<string, PlaceHolder>.ReadOnly(placeHolders);
            }
        }

        /// <summary>
        /// The description of the placeholder, used in the GUI.
        /// </summary>
        public ResourceText Description
        {
            get
            {
                return description;
            }
        }

        /// <summary>
        /// The token which is used in the text replacement mechanism.
        /// </summary>
        public string PlaceHolderToken
        {
            get
            {
                return placeHolderToken;
            }
        }
        #endregion Public
        #endregion Properties

        #region Publics

        #region Static Variables

        /// <summary>
        /// This place holder is used to replace the name of a module in the description text.
        /// </summary>
        public static readonly PlaceHolder DeviceNetwork = new PlaceHolder("%1", "PlaceHolder_DeviceNetwork");
        /// <summary>
        /// This place holder is used to replace the name of a device in the description text.
        /// </summary>
        public static readonly PlaceHolder DeviceName = new PlaceHolder("%2", "PlaceHolder_DeviceName");
        /// <summary>
        /// This place holder is used to replace the name of a measuring point in the description text.
        /// </summary>
        public static readonly PlaceHolder MeasuringPointName = new PlaceHolder("%3", "PlaceHolder_MeasuringPointName");
        /// <summary>
        /// This place holder is used to replace the value of a consumption count limit in the description text.
        /// </summary>
        public static readonly PlaceHolder MeasurementLimitValue = new PlaceHolder("%4", "PlaceHolder_MeasurementLimitValue");
        /// <summary>
        /// This place holder is used to replace the value of a measurement in the description text.
        /// </summary>
        public static readonly PlaceHolder MeasurementValue = new PlaceHolder("%5", "PlaceHolder_MeasurementValue");
        /// <summary>
        /// This place holder is used to replace the name of an user in the description text.
        /// </summary>
        public static readonly PlaceHolder UserName = new PlaceHolder("%6", "PlaceHolder_UserName");
        /// <summary>
        /// This place holder is used to replace the name of the archive partition in the description text.
        /// </summary>
        public static readonly PlaceHolder ArchivePartitions = new PlaceHolder("%7", "PlaceHolder_ArchivePartitions");
        /// <summary>
        /// This place holder is used to replace the number of a memory consumption in the description text.
        /// </summary>
        public static readonly PlaceHolder ArchivePartitionsLimitValue = new PlaceHolder("%8", "PlaceHolder_ArchivePartitionsLimitValue");
        /// <summary>
        /// This place holder is used to replace the value of a granted license points in the description text.
        /// </summary>
        public static readonly PlaceHolder GrantedLicencePoints = new PlaceHolder("%9", "PlaceHolder_GrantedLicencePoints");
        /// <summary>
        /// This place holder is used to replace the value of a consumed license points in the description text.
        /// </summary>
        public static readonly PlaceHolder ConsumedLicencePoints = new PlaceHolder("%10", "PlaceHolder_ConsumedLicencePoints");
        /// <summary>
        /// This place holder is used to replace the name of an add-on package in the description text.
        /// </summary>
        public static readonly PlaceHolder AddOnName = new PlaceHolder("%11", "PlaceHolder_AddOnName");
        /// <summary>
        /// This place holder is used to replace the state of the download in the description text.
        /// </summary>
        public static readonly PlaceHolder DownloadState = new PlaceHolder("%12", "PlaceHolder_DownloadState");
        #endregion Static Variables

        #region Static Methods
        /// <summary>
        /// Assembles the message text with the token as the key and the entries as value pairs.
        /// </summary>
        /// <param name="msgText"> The msg text. </param>
        /// <param name="placeholdersToEntry"> The place holders token to entry dictionary.
        /// The key is the placeholder token and the value is the actual text which is used to replace the
        /// text place holder. </param>
        /// <returns>
        /// The resulting string, the text place holders are replaced.
        /// </returns>
        public static string AssembleMessageText(string msgText, Dictionary<string, string> placeholdersToEntry)
        {
            // Each token in the text is replaced with a format index and its entry goes to the
            // same array slot, which string.Format then fills in.
            string[] entries = new string[placeholdersToEntry.Count];
            int i = 0;
            // Tokens are replaced longest first, so "%1" cannot match the start of "%10" to
            // "%12"; for example "%10" becomes its own format index.
            List<string> tokens = new List<string>(placeholdersToEntry.Keys);
            tokens.Sort((a, b) => b.Length.CompareTo(a.Length));
            msgText = msgText.Replace("{", "{{").Replace("}", "}}");
            foreach (string placeHolder in tokens)
            {
                msgText = msgText.Replace(placeHolder, "{" + i + "}");
                entries[i] = placeholdersToEntry[placeHolder];
                ++i;
            }
            // Braces already in the message text were doubled above, so string.Format keeps a
            // stray "{" or "}" as text.
            return string.Format(msgText, entries);
        }

        #endregion Static Methods

        #endregion Publics

        #region Non-Publics

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaceHolder"/> class.
        /// </summary>
        /// <param name="placeHolderToken"> The token which is used in the text replacement mechanism. </param>
        /// <param name="descriptionID"> The description resource id, used in the GUI. </param>
        private PlaceHolder(string placeHolderToken, string descriptionID)
        {
            // Only the static instances call this private constructor, so the set of placeholders
            // is fixed.
            this.placeHolderToken = placeHolderToken;
            description = new ResourceText(descriptionID);
        }
        #endregion Constructor

        #endregion Non-Publics
    }
}
