/// <summary>
/// Power of the ghost balloon: while it runs the balloon goes through everything unhurt
/// (BalloonScript.isVulnerable).
/// </summary>
public class GhostPowerScript : PowerScript
{
}
