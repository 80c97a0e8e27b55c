/*
 * Entries build from data plus callbacks, or an empty state via createNone.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public interface INodeObject
{
	void create(object data, List<UnityAction<object>> callBackList);

	void createNone();
}
