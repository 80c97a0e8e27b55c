/*
 * A process-wide string-keyed object store reached through a single instance; all data lives in a
 * static non-generic dictionary that set, remove and clear recreate or skip when it is null.
 */
using System.Collections;
using System;
using System.Collections.Generic;

public class Cache
{
	private static readonly Cache _instance = new Cache();

	private static IDictionary _context = new Dictionary<String ,Object>();


	private Cache()
	{
	}

	public static Cache getInstance()
	{
		return _instance;
	}

	public Object get(String key)
	{

		if (_context == null) {
			_context = new Dictionary<String, Object>();
		
		}
		// A missing key gives null, the same as a key stored with a null value.
		if (!_context.Contains(key))
		{
			return null;
		}
		else
		{
			return _context[key];
		}
	}
	
	public T get<T>(String key)
	{
		Object obj = get(key);
		// Missing keys and stored nulls both give default(T); a stored value of another type
		// throws InvalidCastException.
		return (obj != null) ? (T)(obj) : default(T);
	}
	
	public void set(String key, Object value)
	{
		if (_context == null) {
			_context = new Dictionary<String, Object>();
			
		}

		// The indexer adds a new key or overwrites an existing one.
		_context[key] = value;
	}

	public void remove(String key)
	{
		if (_context == null) {
			return;
			
		}
		
		_context.Remove(key);
	}
	
	public void clear()
	{
		if (_context == null) {
			return;
			
		}

		_context.Clear();
	}
}
