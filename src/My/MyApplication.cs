/*
 * Declares the console application object for the My namespace. It inherits all of its behaviour
 * from the Visual Basic console application base and adds only an empty constructor.
 */
namespace Uninstall_Vista_Toolkit.My
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.ConsoleApplicationBase
    {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public MyApplication()
        {
        }
    }
}
