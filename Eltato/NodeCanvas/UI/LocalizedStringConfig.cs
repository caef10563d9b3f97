/*
 * Wraps a LocalizedString and converts implicitly into one wherever a LocalizedString is expected.
 */
using I2.Loc;

namespace Eltato.NodeCanvas.UI
{
    [System.Serializable]
    public class LocalizedStringConfig
    {
        public LocalizedString localizedString;
        public static implicit operator LocalizedString(LocalizedStringConfig config) => config.localizedString;
    }
}
