/*
 * Defines the base exception for rendering failures and a subtype whose message says controls
 * cannot be added to an already rendered page.
 */
using System;


namespace CALRIBEX.LANVARO.Processing.Document
{
    public class RenderingException : Exception
    {
        public RenderingException() : base() { }

    }

    public class PageAlreadyRenderedException : RenderingException
    {
        public override string Message
        {
            get
            {
                return "You cannot add new controls when the page is already rendered.";
            }
        }

    }
}
