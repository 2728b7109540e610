/*
 * Describes one catalog: its identity and text metadata as strings, the Img_base_64 string, its
 * full path on disk, its units and its configuration. Unlike most models here, these setters
 * assign fields directly and raise no change notifications. Clone copies the strings and gives the
 * copy separate units and configuration objects.
 */
using System;
using System.Diagnostics;

namespace QUAMEREX.PL.Models;
public class CatalogInfoM : BaseM, ICloneable
{

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string uid = string.Empty;

    public string Uid
    {
        get { return uid; }
        set { uid = value; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string name = string.Empty;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string version = string.Empty;

    public string Version
    {
        get { return version; }
        set { version = value; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string createdDate = string.Empty;

    public string CreatedDate
    {
        get { return createdDate; }
        set { createdDate = value; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string description = string.Empty;

    public string Description
    {
        get { return description; }
        set { description = value; }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string img_base_64 = string.Empty;

    public string Img_base_64
    {
        get { return img_base_64; }
        set { img_base_64 = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string catalogFullPath = string.Empty;

    public string CatalogFullPath
    {
        get { return catalogFullPath; }
        set { catalogFullPath = value; }
    }


    public string CatalogFileName 
    {
        get 
        {
            // Computed on every read from CatalogFullPath, so it never goes stale: a path ending
            // in "dir\name.ext" gives "name.ext", and an empty path gives an empty string.
            return Path.GetFileName(CatalogFullPath);
        }
    }





    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UnitsM units = new UnitsM();

    public UnitsM Units
    {
        get { return units; }
        set { units = value; }
    }


    

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private CatalogConfiguration catalogConfiguration = new CatalogConfiguration();
    public CatalogConfiguration CatalogConfiguration
    {
        get { return catalogConfiguration; }
        set { catalogConfiguration = value; }
    }





    public object Clone()
    {
        // MemberwiseClone leaves Units and CatalogConfiguration shared with the source, so the
        // next two lines swap in clones; the strings need no copying because .NET strings are
        // immutable.
        CatalogInfoM catalogInfoM =(CatalogInfoM)MemberwiseClone();
        catalogInfoM.Units = (UnitsM)Units.Clone();
        catalogInfoM.CatalogConfiguration = (CatalogConfiguration)this.CatalogConfiguration.Clone();
            return catalogInfoM;

    }
}
