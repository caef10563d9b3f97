/*
 * Names the four base attributes, numbered 0 to 3 in declaration order.
 */
namespace Eltato.Data
{
    public enum BaseAttribute { Vitality, Strength, Dexterity, Wisdom }
}
