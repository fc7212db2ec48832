/*
 * An Item subtype that differs only in using image index 1, with a factory that assigns a fresh
 * Guid.
 */
using System;

namespace Siemens.Automation.PMC.Business
{
    [Serializable]
    public class EditItem : Item
    {
        public EditItem()
            : base(EditImageIndex)
        {
        }

        public new static Item NewItem()
        {
            return new EditItem() { ID = Guid.NewGuid() };
        }

        const int EditImageIndex = 1;
    }
}
