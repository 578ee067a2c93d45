/*
 * Holds tutorial steps as a three-level tree: a step has rows, and a row has cells. Each level
 * converts to and from JSON in the same way. Each DeserializeJson reads its own keys and passes
 * every array element to the next level's DeserializeJson. Each SerializeJson writes a "_t" with
 * its class name, then its fields, then the child objects from the next level's SerializeJson.
 * Reading never checks "_t".
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

[System.Serializable]
public class TutorialStep
{
    public TutorialKind tutorialKind;
    public ColorKind colorKind;
    public Vector2 popupOffset;
    public List<TutorialRow> rows;

    public TutorialStep()
    {
    }

    public static TutorialStep Deserialize(string s)
    {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static TutorialStep DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;
    
        TutorialStep target = new TutorialStep();
        
        // If parsing fails, the error is logged instead of thrown. The field keeps its default
        // value of zero, and the rest of the step still loads. colorKind below is handled the same
        // way.
        try
        {
            target.tutorialKind = (TutorialKind)System.Enum.Parse(typeof(TutorialKind), 
                Utils.DecodeEncodedNonAsciiCharacters(source.GetString("tutorialKind")));
        }
    
        catch (System.Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }

        try
        {
            target.colorKind = (ColorKind)System.Enum.Parse(typeof(ColorKind), 
                Utils.DecodeEncodedNonAsciiCharacters(source.GetString("colorKind")));
        }
        
        catch (System.Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
         
        // Without a "rows" key, rows stays null and SerializeJson leaves the key out. An empty
        // array gives an empty list and is written back as an empty array.
        JSONArray rowsArray = source.GetArray("rows");
        if (rowsArray != null)
        {
            target.rows = new List<TutorialRow>();
            foreach (JSONValue element in rowsArray)
            {                       
                TutorialRow o = TutorialRow.DeserializeJson(element.Obj);
                target.rows.Add(o);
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
        
        target.Add("_t", "TutorialStep");
        // Enum values are written by name rather than by number, which is the text DeserializeJson
        // passes to Enum.Parse. Renaming an enum member therefore stops stored steps that use the
        // old name from reading that field.
        target.Add("tutorialKind", Utils.EncodeNonAsciiCharacters(tutorialKind.ToString()));
        target.Add("colorKind", Utils.EncodeNonAsciiCharacters(colorKind.ToString()));
        
        if (rows != null)
        {
            JSONArray rowsArray = new JSONArray();
            foreach (TutorialRow element in rows)
                if (rowsArray != null)
                    rowsArray.Add(element.SerializeJson());
                      
            target.Add("rows", rowsArray);
        }
        return target;
    }   
}

/// <summary>
/// One row of tutorial cells. It is read and written like Row, but with TutorialCell elements and a
/// "_t" of "TutorialRow".
/// </summary>
[System.Serializable]
public class TutorialRow
{
    public List<TutorialCell> cells;

    public TutorialRow()
    {
    }

    public static TutorialRow Deserialize(string s)
    {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static TutorialRow DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;
    
        TutorialRow target = new TutorialRow();
    
        // As with rows above, a missing "cells" key leaves cells null, and an empty array gives an
        // empty list.
        JSONArray cellsArray = source.GetArray("cells");
        if (cellsArray != null)
        {
            target.cells = new List<TutorialCell>();
            foreach (JSONValue element in cellsArray)
            {                       
                TutorialCell o = TutorialCell.DeserializeJson(element.Obj);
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
        
        target.Add("_t", "TutorialRow");
        
        if (cells != null)
        {
            JSONArray cellsArray = new JSONArray();
            foreach (TutorialCell element in cells)
                if (cellsArray != null)
                    cellsArray.Add(element.SerializeJson());
                      
            target.Add("cells", cellsArray);
        }
        return target;
    }   
}
