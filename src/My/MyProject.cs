namespace Uninstall_Vista_Toolkit.My
{
    /// <summary>
    /// Gives My.Computer to Module1: one shared MyComputer, created when the type is first used.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal static class MyProject
    {
        private static readonly MyComputer computer = new MyComputer();

        public static MyComputer Computer
        {
            get
            {
                return computer;
            }
        }
    }
}
