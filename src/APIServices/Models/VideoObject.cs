/*
 * Wrapper that holds a single video string.
 */
using System;

namespace APIServices.Models
{
    public class VideoObject
    {
        public String video { get; set; }
    }
}
