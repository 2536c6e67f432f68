/*
 * Carries the inputs for one generation request as a serializable contract: a document ID and
 * type, a count and a generation type, each a plain property with no validation.
 */
namespace WMS6.DataEntity {
    using System.Runtime.Serialization;

    [DataContract()]
    public class LPNGenParams {
        private string docID;
        private string docType;
        private int count;
        private string generateType;

        [DataMember()]
        public string DocID {
            get => this.docID;
            set => this.docID = value;
        }

        [DataMember()]
        public string DocType {
            get => this.docType;
            set => this.docType = value;
        }

        /// <summary>
        /// No range check is made, so a zero or negative count passes through as given.
        /// </summary>
        [DataMember()]
        public int Count {
            get => this.count;
            set => this.count = value;
        }

        [DataMember()]
        public string GenerateType {
            get => this.generateType;
            set => this.generateType = value;
        }
    }
}
