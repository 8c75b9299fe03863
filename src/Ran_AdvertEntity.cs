/// <summary>
/// Holds one advert entry, its private fields exposed through same-named properties ending in 1;
/// its weight comes from RandomObject, and RandomHelper reads that weight to pick entries.
/// </summary>
public class Ran_AdvertEntity : RandomObject
{
    private int ID;
    private string Icon;
    private int Event_type;
    /// <summary>
    /// Event_type and Cpmpit_status are plain ints whose values are not interpreted anywhere here.
    /// </summary>
    private int Cpmpit_status;
    private string Url;

    public Ran_AdvertEntity()
    {
    }

    public int ID1
    {
        get
        {
            return this.ID;
        }
        set
        {
            this.ID = value;
        }
    }

    public string Icon1
    {
        get
        {
            return this.Icon;
        }
        set
        {
            this.Icon = value;
        }
    }

    public int Event_type1
    {
        get
        {
            return this.Event_type;
        }
        set
        {
            this.Event_type = value;
        }
    }

    public int Cpmpit_status1
    {
        get
        {
            return this.Cpmpit_status;
        }
        set
        {
            this.Cpmpit_status = value;
        }
    }

    public string Url1
    {
        get
        {
            return this.Url;
        }
        set
        {
            this.Url = value;
        }
    }


}
