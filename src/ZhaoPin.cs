/// <summary>
/// One staff member; since it is a struct, every copy is independent.
/// </summary>
public struct ZhaoPin
{
	public string name;

	public string skill;

	public string department;

	public int departmentIndex;

	public int ability;
}
