using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// An exception that is thrown when the user tries to change a property for an object that is
    /// already in use in the running system.
    /// </summary>
    public class PropertyCannotBeChangedAlreadyInUseException : PropertyCannotBeChangedException
    {
        #region Konstruktoren
        /// <summary>
        /// Creates an instance of the PropertyCannotBeChangedAlreadyInUseException.
        /// </summary>
        public PropertyCannotBeChangedAlreadyInUseException(string propertyName, string entityIdentifier)
            : base(propertyName, entityIdentifier)
        {
        }

        #endregion

        #region public Methoden

        /// <summary>
        /// Creates a detailed string containing invormation about the circumstances.
        /// If the entity identifier and the propertyName is supplied it is supplied to the
        /// user.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The text follows the thread's UI culture when ToString is called. The entity and
            // property line is added only when both are non-empty.
            sb.Append(Resources.ResourceManager.GetString("ExceptionPropertyCannotBeChangedAlreadyInUseException", System.Threading.Thread.CurrentThread.CurrentUICulture));

            if (!(string.IsNullOrEmpty(propertyName) || string.IsNullOrEmpty(entityIdentifier)))
            {
                sb.Append(System.Environment.NewLine);
                sb.Append(entityIdentifier);
                sb.Append(":");
                sb.Append(propertyName);
            }
            return sb.ToString();
        }

        public override string Message
        {
            get
            {
                // Message delegates to ToString, so ToString must never read Message or the two
                // would recurse endlessly.
                return ToString();
            }
        }
        #endregion
    }

}
