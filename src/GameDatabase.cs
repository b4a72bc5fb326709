/*
 * Holds a shared static list of players, which starts empty.
 */
using System.Collections.Generic;

public static class GameDatabase
{
    public static List<Player> liPlayers = new List<Player>();
}
