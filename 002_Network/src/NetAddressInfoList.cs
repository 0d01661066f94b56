/*
 * Holds server addresses parsed from a comma-separated list and picks one: the first, a random
 * one, or one chosen by shard key. Init must run before the getters. It keeps an entry only when
 * it parses and its host resolves, but it stores the parsed host text, not the resolved IP.
 */
using BestHTTP.PlatformSupport.TcpClient.General;
using System;
using System.Collections.Generic;
using System.Net;


public class NetAddressInfoList
{
	private List<NetAddressInfo> _address = new List<NetAddressInfo>();


	public List<NetAddressInfo> GetAddressList() { return _address; }

	public NetAddressInfo GetAddressFirst()
	{
		if (_address.Count <= 0)
			return null;

		return _address[0];
	}

	public NetAddressInfo GetAddressRandom()
	{
		if (_address.Count <= 0)
			return null;

		System.Random rand = new System.Random();
		// Next() is never negative, so the remainder is always a valid index.
		int index = (rand.Next()) % _address.Count; 
		return _address[index];
	}

	public NetAddressInfo GetAddressShard(ulong shardKey)
	{
		if (_address.Count <= 0)
			return null;

		// Only the low 16 bits of the key count: key 0x10005 with three entries gives 5 % 3 = 2.
		int index = (int)(shardKey & 0xFFFF) % _address.Count;
		return _address[index];
	}

	public bool Init(string addressList)
	{
		UnityEngine.Debug.LogFormat("NetAddressInfoList::Init() url = '{0}'", addressList);

		// The list is cleared before the input is checked, so a failed Init leaves it empty.
		_address.Clear();

		if (string.IsNullOrEmpty(addressList))
			return false;

		string[] splitAddressList = addressList.Split(',');

		foreach (var address in splitAddressList)
		{
			NetAddressInfo info = NetAddressInfo.ParseAddressInfo(address);

			if (null == info)
				continue;

			IPAddress addr = NetAddressInfo.ResolvedIPAddress(info.address);

			if (null != addr)
				_address.Add(info);
		}

		if (_address.Count <= 0)
			return false;
		
		return true;
	}
}
