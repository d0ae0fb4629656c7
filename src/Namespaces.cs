// 协议消息的命名空间, 消息类都在全局命名空间里
namespace CustomProtocol
{
}

namespace Protocol
{
}
