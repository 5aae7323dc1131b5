/// <summary>
/// The second kind of traffic car; it drives as Car1AIScript does.
/// </summary>
public class Car2AIScript : Car1AIScript {
}
