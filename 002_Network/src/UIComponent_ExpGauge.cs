using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// An experience bar by level: the table holds each level's end, so the bar fills from the
/// level's start to its end. With animation it runs up to the new experience and reports each
/// level it passes.
/// </summary>
public class UIComponent_ExpGauge : MonoBehaviour
{
	public float AniTime = 1.0f;

	public int Level { get; private set; }
	public float Ratio { get; private set; }

	List<int> ExpTable = new List<int>();
	CallbackInt OnLevelUp;
	float From, To, StartAt;
	bool Animating;

	public void SetExp(int Exp, List<int> ExpTable)
	{
		this.ExpTable = ExpTable;
		Animating = false;
		Show(Exp);
	}

	public void SetExpWithAni(int FromExp, int ToExp, List<int> ExpTable, CallbackInt OnLevelUp, float Delay)
	{
		this.ExpTable = ExpTable;
		this.OnLevelUp = OnLevelUp;
		From = FromExp;
		To = ToExp;
		StartAt = Time.time + Delay;
		Animating = true;
		Show(FromExp);
	}

	void Update()
	{
		if (!Animating || Time.time < StartAt)
			return;
		float t = (AniTime <= 0f) ? 1f : Mathf.Clamp01((Time.time - StartAt) / AniTime);
		Show((int)Mathf.Lerp(From, To, t));
		if (t >= 1f)
			Animating = false;
	}

	void Show(int Exp)
	{
		int lv = 1;
		while (lv <= ExpTable.Count && Exp >= ExpTable[lv - 1])
			++lv;
		lv = Mathf.Min(lv, Mathf.Max(1, ExpTable.Count));
		if (Animating && lv != Level && Level > 0 && OnLevelUp != null)
			OnLevelUp(lv);
		Level = lv;
		int start = (lv >= 2) ? ExpTable[lv - 2] : 0;
		int end = (ExpTable.Count >= lv) ? ExpTable[lv - 1] : start;
		Ratio = (end > start) ? Mathf.Clamp01((float)(Exp - start) / (end - start)) : 1f;
		Image bar = GetComponentInChildren<Image>();
		if (bar != null)
			bar.fillAmount = Ratio;
	}
}
