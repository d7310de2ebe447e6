namespace BeldaNex.Patterns.Command
{
    /// <summary>
    /// A command that is handed its arguments when it runs.
    /// </summary>
    public interface IParameterizedCommand
    {
        void Execute(params object[] parameters);
        void Undo();
    }
}
