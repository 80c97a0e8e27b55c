/*
 * Base purchase model: DeSerialize does nothing and Serialize returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseModel : Model
{

    public PurchaseModel()
    {

    }

    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {

    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
