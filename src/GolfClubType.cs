/// <summary>
/// Five club kinds, whose underlying ints run from 0 (Driver) to 4 (Putter).
/// </summary>
public enum GolfClubType {Driver, Wood, Iron, Wedge, Putter}
