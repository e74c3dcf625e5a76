/// <summary>
/// Makes the animal an ally of a leader: it takes the leader's side and follows the leader. The
/// records count the player's allies.
/// </summary>
public class AllyAbility : PassiveAbility
{
    Animal leader;

    public void SetAlly(Animal leader)
    {
        CountPlayerAlly(-1);
        this.leader = leader;
        animal.side = leader.side;
        CountPlayerAlly(1);
    }

    public void DeleteAlly(Animal.Side side)
    {
        CountPlayerAlly(-1);
        leader = null;
        animal.side = side;
    }

    void CountPlayerAlly(int change)
    {
        if (leader != null && leader == Player.Instance && RecordsCounter.Instance != null)
            RecordsCounter.Instance.allies += change;
    }

    public override void Act()
    {
        base.Act();
        if (leader != null)
            GetAbility<PathFindAbility>().SetTarget(this, leader.animalTransform);
    }
}
