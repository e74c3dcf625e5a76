/*
 * Stat ability with no behaviour beyond its StatAbility base.
 */
using UnityEngine;

public class Venom : StatAbility
{

}
