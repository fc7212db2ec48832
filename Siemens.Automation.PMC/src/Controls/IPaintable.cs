/*
 * Lets an object draw itself from WinForms paint event arguments.
 */
namespace Siemens.Automation.PMC.Controls
{
    using System.Windows.Forms;

    internal interface IPaintable
    {
        void Painting(PaintEventArgs e);
    }
}
