namespace Eltato.Data
{
    /// <summary>
    /// Marks the data assets (items, chests, craft ingredients) that are edited as game content
    /// rather than as settings.
    /// </summary>
    public interface IEditableAsset
    {
    }
}
