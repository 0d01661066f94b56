using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the drawing order of every renderer under the object relative to one base depth: each
/// renderer's own order, as set up, is its offset above the base.
/// </summary>
public class DepthController : MonoBehaviour
{
	public class DepthControlRenderer
	{
		public Renderer renderer;
		public int offset;
	}

	public List<DepthControlRenderer> DepthControlRenderers = new List<DepthControlRenderer>();

	public void SetupAllDepthControlRenderers()
	{
		DepthControlRenderers.Clear();
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			DepthControlRenderers.Add(new DepthControlRenderer { renderer = r, offset = r.sortingOrder });
	}

	public void ControlAllRendererDepth(int _base_depth)
	{
		for (int i = 0; i < DepthControlRenderers.Count; ++i)
			DepthControlRenderers[i].renderer.sortingOrder = _base_depth + DepthControlRenderers[i].offset;
	}
}

/// <summary>
/// The renderers whose colour is darkened while the board dims everything but the blocks in play.
/// </summary>
public class ColorDownController
{
	public readonly List<Renderer> TargetRenderers = new List<Renderer>();

	public void RegistAllTargetRenderers(List<Renderer> _renderers)
	{
		TargetRenderers.Clear();
		TargetRenderers.AddRange(_renderers);
	}

	// Each renderer keeps the colour it had, to get back when the board lights up again.
	private readonly Dictionary<Renderer, Color> _saved = new Dictionary<Renderer, Color>();

	public void SetColorDown()
	{
		foreach (Renderer r in TargetRenderers)
			if (!_saved.ContainsKey(r))
			{
				SpriteRenderer sr = r as SpriteRenderer;
				_saved[r] = (null != sr) ? sr.color : r.material.color;
				SetColor(r, new Color(0.33f, 0.33f, 0.33f, 1f));
			}
	}

	public void ReleaseColorDown()
	{
		foreach (KeyValuePair<Renderer, Color> pair in _saved)
			if (null != pair.Key)
				SetColor(pair.Key, pair.Value);
		_saved.Clear();
	}

	private static void SetColor(Renderer _r, Color _c)
	{
		SpriteRenderer sr = _r as SpriteRenderer;
		if (null != sr)
			sr.color = _c;
		else
			_r.material.color = _c;
	}
}
