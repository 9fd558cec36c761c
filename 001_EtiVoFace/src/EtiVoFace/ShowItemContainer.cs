/*
 * Pairs a show queue item with the name of its source; both values are set once in the constructor
 * and exposed only through read-only properties.
 */
using EtiVo.Service.Api;

namespace EtiVoFace
{
    public class ShowItemContainer
    {
        private string sourceNameInternal;
        private ShowQueueItem itemInternal;

        public ShowItemContainer(string sourceName, ShowQueueItem item)
        {
            this.sourceNameInternal = sourceName;
            this.itemInternal = item;
        }

        public string SourceName
        {
            get { return this.sourceNameInternal; }            
        }

        public ShowQueueItem ShowItem
        {
            get {return this.itemInternal; }            
        }
    }
}
