/*
 * Drop-down editor that shows an IPv4 address string in a masked text box of four three-digit
 * fields and returns the edited text unless Escape was pressed. Each EditValue call replaces the
 * previous text box and resets the Escape flag, which the key handler sets while the drop-down is
 * open.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Net;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siemens.Automation.PMC.Business.Properties
{
  public class IPAddressTypeEditor : UITypeEditor
  {
    private IWindowsFormsEditorService editorService;
    private MaskedTextBox textBox;
    private bool escapePressed;

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if (context != null)
      {
        return UITypeEditorEditStyle.DropDown;
      }

      return base.GetEditStyle(context);
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      escapePressed = false;

      if (textBox != null)
      {
        textBox.Dispose();
      }
      textBox = new MaskedTextBox("###\\.###\\.###\\.###");
      textBox.PromptChar = ' ';

      textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(textBox_PreviewKeyDown);
      
      // A value without exactly four dot-separated parts throws; a part that is not a number from
      // 0 to 255 makes the method return the value unchanged without showing the editor.
      string[] s = ((string)value).Split('.');
      byte[] b = new byte[4];
      if (s.Length != 4)
      {
        throw new NotSupportedException();
      }

      for (int i = 0; i < 4; i++)
      {
        if (!byte.TryParse(s[i], out b[i]))
        {
          return value;
        }
      }

      textBox.Text = string.Format("{0}.{1}.{2}.{3}", b[0].ToString("000"), b[1].ToString("000"), b[2].ToString("000"), b[3].ToString("000"));

      editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

      editorService.DropDownControl(textBox);

      if (escapePressed == false)
      {
        return textBox.Text;
      }

      return value;
    }

    private void textBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        escapePressed = true;

      }
    }
  }
}
