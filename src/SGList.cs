/// <summary>
/// A fixed-capacity list over an array, 500 slots by default, that never grows. Add drops items
/// once it is full, the indexer returns default(T) past Count and ignores writes outside it,
/// RemoveAt shifts later items left, and Clear only resets Count.
/// </summary>
public class SGList<T>
{
	private static int nSize = 500;

	private T[] mArray;

	public int Count;

	public T this[int index]
	{
		get
		{
			if (index >= Count)
			{
				return default(T);
			}
			return mArray[index];
		}
		set
		{
			if (index >= 0 && index < Count)
			{
				mArray[index] = value;
			}
		}
	}

	public SGList()
	{
		mArray = new T[nSize];
	}

	public SGList(int size)
	{
		mArray = new T[size];
	}

	public void Add(T obj)
	{
		if (Count < mArray.Length)
		{
			mArray[Count] = obj;
			Count++;
		}
	}

	public void Remove(T obj)
	{
		if ((object)obj == null)
		{
			return;
		}
		for (int i = 0; i < Count; i++)
		{
			if (obj.Equals(mArray[i]))
			{
				RemoveAt(i);
			}
		}
	}

	public void RemoveAt(int idx)
	{
		if (idx < 0 || idx >= Count)
		{
			return;
		}
		for (int i = idx; i < Count - 1; i++)
		{
			mArray[i] = mArray[i + 1];
		}
		Count--;
	}

	public void Clear()
	{
		Count = 0;
	}
}
