/// <summary>
/// The pause screen; the scene wires its Home, Restart and Resume buttons to the shared handlers.
/// </summary>
public class UIPauseScreen : UIBaseGamePlay
{
}
