/// <summary>
/// Makes the animal an ally of a leader: it takes the leader's side and follows the leader.
/// </summary>
public class AllyAbility : PassiveAbility
{
    Animal leader;

    public void SetAlly(Animal leader)
    {
        this.leader = leader;
        animal.side = leader.side;
    }

    public void DeleteAlly(Animal.Side side)
    {
        leader = null;
        animal.side = side;
    }

    public override void Act()
    {
        base.Act();
        if (leader != null)
            GetAbility<PathFindAbility>().SetTarget(this, leader.animalTransform);
    }
}
