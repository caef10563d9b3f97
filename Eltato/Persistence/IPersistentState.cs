namespace Eltato.Persistence
{
    /// <summary>
    /// A component that writes its own state into the current save slot when asked.
    /// </summary>
    public interface IPersistentState
    {
        void SaveState();
    }
}
