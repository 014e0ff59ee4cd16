/*
 * Declares delegate types for a date-change notification and key down, press and up handlers using
 * Windows Forms event arguments.
 */
using System;
using System.Windows.Forms;

namespace UI
{
    public delegate void DateChanged(object sender, EventArgs e);
    public delegate void TextBoxKeyDown(object sender, KeyEventArgs e);
    /// <summary>
    /// Takes KeyPressEventArgs, which carries the typed character, unlike the KeyEventArgs of the
    /// down and up delegates.
    /// </summary>
    public delegate void TextBoxKeyPress(object sender, KeyPressEventArgs e);
    public delegate void TextBoxKeyUp(object sender, KeyEventArgs e);
}
