using UnityEngine;

public static class Battle
{
	public static void Build()
	{
	}
}
