/// <summary>
/// On the animals tagged Type3Animal.
/// </summary>
public class Type3NPCAnimalController : NPCAnimalController
{
}
