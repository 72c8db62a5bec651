using UnityEngine;

/// <summary>
/// A town man walking his path from point to point; he stands while the player talks to him. The
/// dialog_* fields are his answers in the talk window (win_dialog).
/// </summary>
public class sc_bot_town : MonoBehaviour {
	public sc_path script_path;
	public sc_man_new script_man;
	//игрок, говорящий с ним
	public sc_man_new talk_man;

	//0 - не нанимается (ClassTownMan.type_man)
	public int dialog_type_man;
	//0 - не хочет говорить / не даёт славы
	public int dialog_want_talk, dialog_want_fame;
	//0 - не пойдёт, 1 - пойдёт, если уплатить долг dialog_dept, 2 - пойдёт, 10 - уже нанят
	public int dialog_want_recruit, dialog_dept;
	//слава за разговор уже дана
	public bool dialog_fame;

	[SerializeField]
	float speed = 1.5f;

	ClassPathPoint point;

	void Start () {
		dialog_want_talk = Random.Range(0, 2);
		dialog_want_fame = Random.Range(0, 2);
		dialog_want_recruit = Random.Range(0, 3);
		dialog_dept = Random.Range(1, 11) * 10;
	}

	void Update () {
		if (talk_man || point == null)
			return;
		Vector3 dir = point.point.position - transform.position;
		dir.y = 0;
		// arrived: the next point of the path
		if (dir.magnitude < 0.3f) {
			SetPoint(script_path.point[point.next]);
			return;
		}
		transform.rotation = Quaternion.LookRotation(dir);
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	public void SetPoint(ClassPathPoint _point)
	{
		point = _point;
	}
}
