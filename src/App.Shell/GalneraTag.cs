/*
 * Holds a title, position, description and name for one item through Get/Set method pairs plus a
 * GalneraName property; nothing is validated, so each field stays null or 0 until set.
 */
using System;

public sealed class GalneraTag
{
    private String title;
    private int position;
    private String description;
    private String galneraName;

    public String GetTitle()
    {
        return title;
    }

    public void SetTitle(String @title)
    {
        this.title = @title;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int @position)
    {
        this.position = @position;
    }

    public String GetDescription()
    {
        return description;
    }

    public void SetDescription(String @description)
    {
        this.description = @description;
    }

    public String GalneraName
    {
        get { return galneraName; }
        set { galneraName = value; }
    }
}
