namespace InGame
{
	/*
	 * @brief 스킬 인터페이스
	 */
	public interface DefenseSkill : Skill
	{

	}
}
