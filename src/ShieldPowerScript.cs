/// <summary>
/// Power of the basic balloon: a shield; while it runs the balloon can't be hurt
/// (BalloonScript.isVulnerable).
/// </summary>
public class ShieldPowerScript : PowerScript
{
}
