/// <summary>
/// On the animals tagged Type1Animal.
/// </summary>
public class Type1NPCAnimalController : NPCAnimalController
{
}
