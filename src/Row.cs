/*
 * Converts a row of cell configurations to and from JSON text. Deserialize parses a string and
 * passes the object to DeserializeJson, which builds each cell through CellConfig.DeserializeJson.
 * Serialize goes the other way through SerializeJson, which tags the object with a "_t" type name
 * and hands each cell to CellConfig.SerializeJson.
 */
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

[System.Serializable]
public class Row
{
    public List<CellConfig> cells;

    public Row()
    {
    }

    public static Row Deserialize(string s)
    {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static Row DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;
        
        Row target = new Row();
        
        
        // A missing "cells" key leaves cells null, while an empty array gives an empty list.
        // SerializeJson keeps that difference: it omits the key for null and writes an empty array
        // for an empty list.
        JSONArray cellsArray = source.GetArray("cells");
        if (cellsArray != null)
        {
            target.cells = new List<CellConfig>();
            foreach (JSONValue element in cellsArray)
            {                       
                CellConfig o = CellConfig.DeserializeJson(element.Obj);
                target.cells.Add(o);
            }
        }
        
        return target;
    }
    
    public string Serialize()
    {
        return SerializeJson().ToString();
    }
    
    public JsonObject SerializeJson()
    {
        JsonObject target = new JsonObject();
        
        target.Add("_t", "Row");
        
        if (cells != null)
        {
            JSONArray cellsArray = new JSONArray();
            foreach (CellConfig element in cells)
                if (cellsArray != null)
                    cellsArray.Add(element.SerializeJson());
                      
            target.Add("cells", cellsArray);
        }
        return target;
    }   
}
