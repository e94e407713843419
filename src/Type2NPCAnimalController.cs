/// <summary>
/// On the animals tagged Type2Animal.
/// </summary>
public class Type2NPCAnimalController : NPCAnimalController
{
}
