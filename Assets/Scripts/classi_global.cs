using System;
using System.Collections.Generic;
using UnityEngine;

// отряд одного типа в армии
[Serializable]
public class ClassGlobalTypeUnit
{
	public int clan;
	public int type;
	public int count;
	public int experience;
	public int experience_max;
	//сам лорд (герой) армии
	public bool lord;
}

// армия на глобальной карте
[Serializable]
public class ClassGlobalMapUnit
{
	public List<ClassGlobalTypeUnit> unit = new List<ClassGlobalTypeUnit>();
	public int clan;
	//номер армии: ключ сохранения и место в sc_info.global_unit
	public int index;
	//0 - лорд, 1 - король, 2 - воевода
	public int king;
	public int flag;
	public int unit_count;
	public int min_units;
	public int max_units;
	public int name_index;
	public string name;
	public string name_text;
	//0 - пехота, 2 - конница
	public int squad;
	public int type;
	public bool attack;
	public float scale;

	public void ColculateSolders () {
		unit_count = 0;
		for (int i = 0; i < unit.Count; i++) unit_count += unit[i].count;
	}
}

// тип юнита клана (или герой)
[Serializable]
public class ClassGlobalUnit
{
	public string name;
	public int name_index;
	public int price_index;
	public int health;
	public int power;
	public int accuracy;
	public int lider;
	public int level;
	//armor[тип предмета].value[0] - номер предмета в sc_info.objects, 0 - пусто
	public ClassInt[] armor;
	//типы, в которые юнит растёт с опытом
	public int[] next_solder;
}

[Serializable]
public class ClassInt
{
	public int[] value;
}

[Serializable]
public class ClassClan
{
	public int index;
	public string nation;
	public Color color;
	public bool bandits;
	//уважение к каждому клану, -1 - война
	public int[] respect;
	public ClassGlobalUnit[] units;
	public List<ClassBuilding> building = new List<ClassBuilding>();
	//армии клана (заполняет sc_info)
	public List<ClassGlobalMapUnit> global_unit = new List<ClassGlobalMapUnit>();
}

// предмет (оружие, доспех, конь, еда)
[Serializable]
public class ClassObject
{
	public int type;
	public int type2;
	public int name_index;
	public int price;
	public Texture2D image;
	public float[] info;
	public bool[] value;
	//модели из Resources, грузятся по objects_name
	public Transform[] objects;
	public string[] objects_name;
}

[Serializable]
public class ClassGWSit
{
	public bool _camera;
	//масштаб времени карты при открытом окне
	public int time;
}

[Serializable]
public class ClassISObject
{
	public Texture2D image;
	public int index;
	public int price;
	public string text_0;
}

[Serializable]
public class ClassMail
{
	public int clan;
	public sc_global_unit unit;
}

[Serializable]
public class ClassDialog
{
	//назад закрывает окно
	public bool back;
	public int function;
	public int money;
	public int text;
	public ClassDialogButton[] button;
}

[Serializable]
public class ClassDialogButton
{
	public int dialog;
	public int function;
	public int name;
}
