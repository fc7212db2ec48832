/*
 * Extension helpers over a docking DocumentManager and its documents. They gather every document
 * of the manager's view, docked ones first and then floating ones. They can filter that set by the
 * type of the hosted control and a predicate, or map it to the hosted controls of a given type.
 * They can also lock a document pinned or release it. A null manager or view gives an empty array.
 */
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Utils
{
    public static class DocumentExtensions
    {
        public static Document[] GetAllDocuments(this DocumentManager documentManager)
        {
            if (documentManager != null && documentManager.View != null)
            {
                // Cast throws InvalidCastException if any docked or floating item is not this
                // tabbed Document type.
                return documentManager.View.Documents.Concat(documentManager.View.FloatDocuments)
                    .Cast<Document>()
                    .ToArray();
            }

            return Array.Empty<Document>();
        }

        public static Document[] GetAllDocuments<TControl>(this DocumentManager documentManager,
            Func<TControl, bool> predicate)
            where TControl : class
        {
            if (documentManager != null && documentManager.View != null)
            {
                return documentManager.View.Documents
                    .Concat(documentManager.View.FloatDocuments)
                    .Cast<Document>()
                    .Where(x => x.Control is TControl)
                    .Where(x => predicate.Invoke(x.Control as TControl))
                    .ToArray();
            }

            return Array.Empty<Document>();
        }

        public static T[] GetAllDocumentControls<T>(this DocumentManager documentManager)
            where T : class
        {
            if (documentManager != null)
            {
                // The null-View check is left to GetAllDocuments. Documents whose control is not a
                // T are dropped, so the result can be shorter than the document list.
                return GetAllDocuments(documentManager)
                    .Select(x => x.Control as T)
                    .Where(x => x != null)
                    .ToArray();
            }

            return Array.Empty<T>();
        }

        /// <summary>
        /// Pins the document and turns off both pin permission and the pin button, so the pin stays
        /// as set; UnPinAll undoes it. A null document is ignored.
        /// </summary>
        public static void PinAll(this Document document)
        {
            if (document != null)
            {
                document.Properties.AllowPin = DevExpress.Utils.DefaultBoolean.False;
                document.Properties.ShowPinButton = DevExpress.Utils.DefaultBoolean.False;
                document.Pinned = true;
            }
        }

        public static void UnPinAll(this Document document)
        {
            if (document != null)
            {
                document.Pinned = false;
                document.Properties.AllowPin = DevExpress.Utils.DefaultBoolean.True;
                document.Properties.ShowPinButton = DevExpress.Utils.DefaultBoolean.True;
            }
        }
    }
}
