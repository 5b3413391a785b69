// Stand-in for Borland's VCL forms and controls (namespace Borland.Vcl), as thin subclasses of the
// Windows Forms controls. TForm builds a form from its form file (text form format).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Borland.Delphi;

namespace Borland.Vcl
{
    public class TCustomForm : Form
    {
        public enum agy
        {
        }

        public string Caption { get => Text; set => Text = value; }

        /// <summary>
        /// Shows the form modally; the result is the modal result, mrOk 1 or mrCancel 2.
        /// </summary>
        public int ShowModal()
        {
            return (int)ShowDialog();
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }
    }

    public class TForm : TCustomForm
    {
        /// <summary>
        /// Reads the form file of the runtime class, the embedded resource named after its unit
        /// (for example uIDE.nfm): each "object Name: TClass ... end" creates that control in its
        /// parent and stores it in the form's field Name; each "Property = value" line sets a
        /// property to a 'quoted string', True or False, or an integer.
        /// </summary>
        public TForm(Component AOwner)
        {
            var unit = GetType().GetCustomAttribute<TUnitNameAttribute>()?.UnitName;
            var stream = unit == null ? null : GetType().Assembly.GetManifestResourceStream(unit + ".nfm");
            if (stream == null)
                throw new InvalidOperationException($"Resource {unit}.nfm not found for {GetType().Name}");
            using (var reader = new StreamReader(stream))
            {
                var parents = new Stack<Control>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.StartsWith("object "))
                    {
                        var names = line.Substring(7).Split(':');
                        Control control = this;
                        if (parents.Count > 0)
                        {
                            control = (Control)Activator.CreateInstance(typeof(TForm).Assembly.GetType("Borland.Vcl." + names[1].Trim(), true));
                            parents.Peek().Controls.Add(control);
                            GetType().GetField(names[0].Trim())?.SetValue(this, control);
                        }
                        parents.Push(control);
                    }
                    else if (line == "end")
                    {
                        parents.Pop();
                    }
                    else if (line.Length > 0)
                    {
                        var equals = line.IndexOf('=');
                        var property = parents.Peek().GetType().GetProperty(line.Substring(0, equals).Trim());
                        var text = line.Substring(equals + 1).Trim();
                        object value = text.StartsWith("'") ? text.Substring(1, text.Length - 2).Replace("''", "'")
                            : text == "True" || text == "False" ? text == "True" : (object)int.Parse(text);
                        property.SetValue(parents.Peek(), value);
                    }
                }
            }
        }

        /// <summary>
        /// Makes an empty form, without a form file.
        /// </summary>
        public TForm(Component AOwner, int Dummy, TCustomForm.agy b)
        {
        }

        public class qo : TClass
        {
            public static qo bjt;

            static qo()
            {
                bjt = new qo();
            }

            public qo()
            {
                FInstanceTypeHandle = typeof(TForm).TypeHandle;
            }

            public virtual object bcw(Component AOwner)
            {
                return new TForm(AOwner);
            }

            public virtual object bip(Component AOwner, int Dummy, TCustomForm.agy b)
            {
                return new TForm(AOwner, Dummy, b);
            }
        }
    }

    public class TBitBtn : Button
    {
        public string Caption { get => Text; set => Text = value; }
        public int ModalResult { get => (int)DialogResult; set => DialogResult = (DialogResult)value; }
    }

    public class TRadioButton : RadioButton
    {
        public string Caption { get => Text; set => Text = value; }
    }

    public class TEdit : TextBox
    {
    }

    public class TStaticText : Label
    {
        public string Caption { get => Text; set => Text = value; }
    }
}
