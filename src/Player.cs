/// <summary>
/// The hero's stats, as GameSave.getPlayer builds them from the stored hero.
/// </summary>
public class Player
{
    public int hp;
    public int mana;
    public int damage;
    public int level;
}
