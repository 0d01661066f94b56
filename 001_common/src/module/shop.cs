/*
 * Declares shop, an implementation of ishop with an empty class body.
 */
using common.net.msg.web;

namespace common.module
{
    public class shop : ishop
    {
    }
}
