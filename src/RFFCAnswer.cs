/*
 * JSON-mapped answer: an id, section-tagged choices and integer values.
 */
using System.Collections.Generic;

public class RFFCAnswer
{
    public int id { get; set; }
    public List<RFFCChoice> choices { get; set; }
    public List<int> values { get; set; }
}

public class RFFCChoice
{
    public string section { get; set; }
    public int id { get; set; }
    public string text { get; set; }
}
