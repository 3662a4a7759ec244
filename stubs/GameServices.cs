// Stand-in for the game-services SDK (sign-in): there is no account service here, so the player is never signed in.
public static class GameServices
{
	public static void Init()
	{
	}

	public static void AuthenticatePlayer()
	{
	}
}
