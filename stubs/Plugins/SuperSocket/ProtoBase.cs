// Stands in for the SuperSocket.ProtoBase classes the tree's interfaces and the socket handlers name: package, buffer and fixed-header filter types.
using System;
using System.Collections.Generic;

namespace SuperSocket.ProtoBase
{
	public interface IPackageInfo
	{
	}

	public interface IBufferStream
	{
		ushort ReadUInt16( bool littleEndian );
		int Read( byte[] buffer, int offset, int count );
	}

	// The received bytes not yet taken by a filter, in arrival order.
	public class BufferList : List<ArraySegment<byte>>
	{
		internal int Total
		{
			get
			{
				int total = 0;
				foreach( var segment in this )
					total += segment.Count;
				return total;
			}
		}
	}

	public class ProcessResult
	{
	}

	public class HttpHeaderInfo : Dictionary<string, string>
	{
	}

	public class BufferedPackageInfo<TKey> : IPackageInfo<TKey>, IBufferedPackageInfo
	{
		public BufferedPackageInfo( TKey key, IList<ArraySegment<byte>> data )
		{
			Key = key;
			Data = data;
		}

		public TKey Key { get; private set; }
		public IList<ArraySegment<byte>> Data { get; private set; }
	}

	// A package is a header of fixed size, which tells the body's length, then the body.
	public abstract class FixedHeaderReceiveFilter<TPackageInfo> : IReceiveFilter<TPackageInfo>, IPackageResolver<TPackageInfo>
		where TPackageInfo : IPackageInfo
	{
		private readonly int m_headerSize;

		protected FixedHeaderReceiveFilter( int headerSize )
		{
			m_headerSize = headerSize;
		}

		public FilterState State { get; private set; }
		public IReceiveFilter<TPackageInfo> NextReceiveFilter { get { return null; } }

		protected abstract int GetBodyLengthFromHeader( IBufferStream bufferStream, int length );
		public abstract TPackageInfo ResolvePackage( IBufferStream bufferStream );

		// Returns the first whole package in data and, in rest, how many bytes follow it; keeps nothing between calls,
		// so when data holds no whole package it returns null and the caller keeps the bytes for the next call.
		public TPackageInfo Filter( BufferList data, out int rest )
		{
			rest = 0;
			int total = data.Total;
			if( total < m_headerSize )
				return default( TPackageInfo );
			int bodyLength = GetBodyLengthFromHeader( new BufferStream( data, m_headerSize ), m_headerSize );
			if( bodyLength < 0 )
			{
				State = FilterState.Error;
				return default( TPackageInfo );
			}
			if( total < m_headerSize + bodyLength )
				return default( TPackageInfo );
			rest = total - m_headerSize - bodyLength;
			return ResolvePackage( new BufferStream( data, m_headerSize + bodyLength ) );
		}

		public void Reset()
		{
			State = FilterState.Normal;
		}
	}

	internal class BufferStream : IBufferStream
	{
		private readonly byte[] m_bytes;
		private int m_position;

		internal BufferStream( BufferList data, int length )
		{
			m_bytes = new byte[length];
			int copied = 0;
			foreach( var segment in data )
			{
				int count = Math.Min( segment.Count, length - copied );
				Buffer.BlockCopy( segment.Array, segment.Offset, m_bytes, copied, count );
				copied += count;
				if( copied == length )
					break;
			}
		}

		public ushort ReadUInt16( bool littleEndian )
		{
			if( m_position + 2 > m_bytes.Length )
				throw new System.IO.EndOfStreamException();
			int first = m_bytes[m_position], second = m_bytes[m_position + 1];
			m_position += 2;
			return (ushort)( littleEndian ? first | ( second << 8 ) : ( first << 8 ) | second );
		}

		public int Read( byte[] buffer, int offset, int count )
		{
			count = Math.Min( count, m_bytes.Length - m_position );
			Buffer.BlockCopy( m_bytes, m_position, buffer, offset, count );
			m_position += count;
			return count;
		}
	}
}
