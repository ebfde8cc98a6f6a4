/*
 * Wraps an integer session id so that equality and hashing follow the id alone.
 */
namespace FlyTcpFramework
{
    public class SessionId
    {
        int _id;
        public SessionId(int id)
        {
            _id = id;
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                // Two instances compare equal when their ids match, and GetHashCode returns the
                // same id, so they act as the same dictionary key.
                SessionId t = (SessionId)obj;
                return _id == t._id;
            }
            else
            {
                if (this == null)
                    return true;
                return false;
            }
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override string ToString()
        {
            return _id.ToString();
        }
    }
}
