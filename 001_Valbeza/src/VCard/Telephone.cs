/*
 * Plain vCard telephone entry: a number, a work, home or cell kind, and fax or voice flags.
 */
namespace Valbeza.VCard;

public struct Telephone
{
    public enum Types {
        Work,
        Home,
        Cell
    }
    
    public string Number { get; set; }
    public Types Type { get; set; }
    public bool IsFax { get; set; }
    public bool IsVoice { get; set; }
}
