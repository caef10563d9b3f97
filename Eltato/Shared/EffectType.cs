/*
 * What an effect popup tells of: health, mana or one of the boosted attributes. It picks the
 * popup's look.
 */
namespace Eltato.Shared
{
    public enum EffectType
    {
        HP,
        MP,
        STR,
        SPD,
        INT
    }
}
