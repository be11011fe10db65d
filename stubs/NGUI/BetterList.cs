// Plain stand-in for the NGUI interface kit: BetterList, a growable array with a public size.
using System.Collections.Generic;

public class BetterList<T> {

	public T[] buffer;
	public int size = 0;

	/// <summary>
	/// Reads and writes the buffer directly; size is not checked.
	/// </summary>
	public T this[int i] {
		get {
			return buffer[i];
		}
		set {
			buffer[i] = value;
		}
	}

	public void Add(T item) {
		if (buffer == null || size == buffer.Length) {
			T[] newBuffer = new T[buffer == null ? 32 : buffer.Length * 2];
			if (buffer != null) {
				System.Array.Copy(buffer, newBuffer, size);
			}
			buffer = newBuffer;
		}
		buffer[size++] = item;
	}

	/// <summary>
	/// Empties the list and drops its buffer.
	/// </summary>
	public void Release() {
		size = 0;
		buffer = null;
	}

	public IEnumerator<T> GetEnumerator() {
		for (int i = 0; i < size; i++) {
			yield return buffer[i];
		}
	}
}
