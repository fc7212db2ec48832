using System;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300 {
   /// <summary>
   /// A remote variable numbered from 1 to 16. The number is checked once in the constructor and
   /// cannot change afterwards.
   /// </summary>
   public class ATC6x00RemoteVariable {
      private const int MIN_ID = 1;

      private const int MAX_ID = 16;

      private int m_Id;

      /// <summary>
      /// Initializes a new instance of the <see cref="ATC6x00RemoteVariable"/> class.
      /// </summary>
      /// <param name="id">The ID.</param>
      public ATC6x00RemoteVariable(int id) {
         Id = id;
      }

      /// <summary>
      /// Gets the id.
      /// </summary>
      /// <value>The id.</value>
      public int Id {
         get {
            return m_Id;
         }
         // Because the setter is private, a number outside the range throws an ArgumentException
         // when the object is constructed. For example, 0 or 17 are rejected.
         private set {
            if (value < MIN_ID || value > MAX_ID) {
               throw new ArgumentException(
                  String.Format("Id of ATC6x00's remote variable can only be between {0} and {1}", MIN_ID, MAX_ID));
            }
            m_Id = value;
         }
      }
      /// <summary>
      /// Gets the name.
      /// </summary>
      /// <value>The name.</value>
      public string Name {
         // The display name is built from a localized format string with the number inserted. It
         // is built on each read, so it follows the resource culture.
         get { return string.Format(Resource.Atc6300RemoteVariableNameConcat, Id); }
      }
      /// <summary>
      /// Gets or sets the value.
      /// </summary>
      /// <value>The value.</value>
      public RemoteVariableValue Value { get; set; }

      /// <summary>
      /// Returns a string that represents the current object.
      /// </summary>
      /// <returns>
      /// A string that represents the current object.
      /// </returns>
      public override string ToString() {
         return Name;
      }
   }
}
