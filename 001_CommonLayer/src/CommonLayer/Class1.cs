/*
 * Declares CommonLayer.Class1, an empty public class with no members.
 */
using ST2000;
using System.Windows.Forms;

namespace CommonLayer
{
    public class Class1
    {
        
    }
}
