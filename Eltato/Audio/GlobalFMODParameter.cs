/*
 * The global parameters of the audio project; each member is named as its parameter there.
 */
namespace Eltato.Audio
{
    public enum GlobalFMODParameter
    {
        InCutscene,
        LPFmodulation
    }
}
