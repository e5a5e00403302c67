namespace App
{
    /// <summary>How strongly ItemListView shows a marker: in the foreground colour (Default), grey
    /// (Invalid), green (OnTrack) or red (Strong).</summary>
    public enum Emphasis
    {
        Default,
        Invalid,
        OnTrack,
        Strong
    }
}
