using System;
using UnityEngine;

/// <summary>
/// Keeps its own copy of the given strings. Elements cannot be changed after construction.
/// </summary>
public class SArray
{
	private string[] _data = null;

	//----------------------------------------------------------
	// 인터페이스 
	//----------------------------------------------------------
	public SArray(params string[] /*Extented msg*/ _args)
	{
		// Passing a null array explicitly throws here.
		int length = _args.Length;
		_data = new string[length];

		for (int i = 0; i < length; i++)
		{
			_data[i] = _args[i];
		}
	}

	// 일반적으로 인덱스로 가져오는 배열정보 Get 합수이다.
	// 범위를 벗어난 영역의 인덱스 값이 사용됐을 때, 에러를 기록하고 첫번째 요소를 반환된다.
	// 단, 배열이 없거나, 빈 배열일때는 String.Empty를 반환한다.
	public string GetByIndex(int /*index*/ _index)
	{
		if (null == _data)
		{
			Debug.LogError("Failed GetInArray. array is null");
			return string.Empty;
		}
		if (0 >= _data.Length)
		{
			Debug.LogError("Failed GetInArray. array is empty");
			return string.Empty;
		}

		if (0 <= _index && _index < _data.Length)
			return _data[_index];
		else
		{
			int limit = (_data.Length - 1);
			Debug.LogErrorFormat("Invalid GetInArray index. range: '0' - '{0}'. used: '{1}'", limit, _index);
			// An out-of-range index never throws. It returns the first element, which the caller
			// cannot tell apart from a real index 0.
			return _data[0];
		}
	}

	// 배열을 돌며 _str과 EndsWith되는 문자열 존재를 판단한다.
	// 배열이 없거나, 빈 배열일때는 false 를 반환한다.
	public bool HasEndsWith(string _str)
	{
		return (false == string.IsNullOrEmpty(GetEndsWith(_str)));
	}

	// 배열을 돌며 _str과 EndsWith되는 문자열을 찾고 그걸 반환한다. 
	// 배열이 없거나, 빈 배열, EndsWith 문자열을 찾을 수 없을때는 string.Empty 를 반환한다.
	public string GetEndsWith(string _str)
	{
		if (null == _data)
		{
			Debug.LogError("Failed GetInArray. array is null");
			return string.Empty;
		}
		if (0 >= _data.Length)
		{
			Debug.LogError("Failed GetInArray. array is empty");
			return string.Empty;
		}

		int length = _data.Length;
		for (int i = 0; i < length; i++)
		{
			// Tests whether _str ends with an element, not the reverse. The first match in array
			// order wins. A null _str throws.
			if (true == _str.EndsWith(_data[i]))
				return _data[i];
		}

		return string.Empty;
	}
}
