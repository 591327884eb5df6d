namespace Common
{   // namespace Common started

using LitJson;

/// <summary>
/// A struct holding an array, so copies share the same location array.
/// </summary>
public struct GeoIPData
{   // struct GeoIPData started
    public string country
    {   // country started
        set
        {   // set started
            this.country_ = value;
        }   // set ended

        get
        {   // get started
            return this.country_;
        }   // get ended
    }   // country ended

    public double[] location
    {   // location started
        set
        {   // set started
            this.location_ = value;
        }   // set ended

        get
        {   // get started
            return this.location_;
        }   // get ended
    }   // location ended

    public GeoIPData(string country, double[] location)
    {   // Constructor started
        this.country_ = country;
        this.location_ = location;
    }   // Constructor ended

    /// <summary>
    /// A null jdata leaves both fields unchanged.
    /// </summary>
    public void LoadFromJsonData(JsonData jdata)
    {   // LoadFromJsonData started
        if(jdata == null)
        {   // if started
            return;
        }   // if ended

        if(jdata["country"] != null)
        {   // if started
            this.country_ = (string)jdata["country"];
        }   // if ended

        if(jdata.ContainsKey("location") && jdata["location"] != null)
        {   // if started
            // Sized to the JSON array. Elements that are not numbers stay 0.
            this.location_ = new double[jdata["location"].Count];
            for(int i = 0; i < this.location_.Length; ++i)
            {   // for started
                if(i < jdata["location"].Count)
                {   // if started
                    if(jdata["location"][i].IsDouble)
                    {   // if started
                        this.location_[i] = (double)jdata["location"][i];
                    }   // if ended
                    else if(jdata["location"][i].IsInt)
                    {   // if started
                        // Ints and longs are widened to double, so whole numbers in JSON load too.
                        this.location_[i] = (int)jdata["location"][i];
                    }   // if ended
                    else if(jdata["location"][i].IsLong)
                    {   // if started
                        this.location_[i] = (long)jdata["location"][i];
                    }   // if ended
                }   // if ended
            }   // for ended
        }   // if ended
    }   // LoadFromJsonData ended

    public JsonData SaveToJsonData()
    {   // SaveToJsonData started
        JsonData returnValue = new JsonData();

        // country is written even when null.
        returnValue["country"] = this.country_;
        // A null location is written as null, so a later load keeps whatever location the
        // struct already had.
        if(this.location_ != null)
        {   // if started
            // A new JsonData becomes an array on its first Add.
            JsonData location = new JsonData();
            for(int i = 0; i < this.location_.Length; ++i)
            {   // for started
                location.Add(this.location_[i]);
            }   // for ended
            returnValue["location"] = location;
        }   // if ended
        else returnValue["location"] = null;
        

        return returnValue;
    }   // SaveToJsonData ended

    private string country_;
    private double[] location_;
}   // struct GeoIPData ended
}   // namespace Common ended
