/*
 * Checks that the element rules form a cycle: fire beats grass, water beats fire and grass beats
 * water. Every type beats exactly one other, no pair beats each other both ways, and a draw
 * happens exactly when the two types match. The assembly attribute turns off parallel runs,
 * because the engine and console output are shared statics.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ElementTests
{
	[Fact]
	public void EachTypeBeatsExactlyOneOtherAndEqualTypesDraw()
	{
		Element.Type[] types = { Element.Type.FIRE, Element.Type.WATER, Element.Type.GRASS };
		Assert.True(Element.isStrongAttack(Element.Type.FIRE, Element.Type.GRASS));
		Assert.True(Element.isStrongAttack(Element.Type.WATER, Element.Type.FIRE));
		Assert.True(Element.isStrongAttack(Element.Type.GRASS, Element.Type.WATER));
		foreach (Element.Type attacker in types)
		{
			int beaten = 0;
			foreach (Element.Type receiver in types)
			{
				bool strong = Element.isStrongAttack(attacker, receiver);
				Assert.Equal(attacker == receiver, Element.isDrawAttack(attacker, receiver));
				Assert.False(strong && Element.isStrongAttack(receiver, attacker));
				if (strong)
					beaten++;
			}
			Assert.Equal(1, beaten);
		}
	}
}
