using System.Collections.Generic;
using UnityEngine;

public static class Functions {
	//полная копия юнита, чтобы правки не трогали данные клана
	public static ClassGlobalUnit CopyCGU (ClassGlobalUnit unit) {
		return JsonUtility.FromJson<ClassGlobalUnit> (JsonUtility.ToJson (unit));
	}

	//новый список с теми же числами (List<int> или int[])
	public static List<int> ReturnList (IEnumerable<int> list) {
		return new List<int> (list);
	}

	//угол в пределах -180..180
	public static float AngleSingle180 (float angle) {
		angle %= 360;
		if (angle > 180) angle -= 360;
		else if (angle < -180) angle += 360;
		return angle;
	}
}
