# The callbacks of the workflow's tasks, called when the project updates a task.
def produce(task):
    # The numbers 1..Count, shown on the task and handed to the tasks downstream.
    made = ",".join(str(i) for i in range(1, task.Properties["Count"].Value + 1))
    task.Properties["Made"].Value = made
    task.TransferData["Numbers"] = made

def reset(task):
    # The numbers made are gone.
    task.Properties["Made"].Value = ""
    task.TransferData.Clear()

def consume(task):
    # The sum of the numbers the source tasks made.
    total = 0
    for source in task.SourceTasks:
        total += sum(int(n) for n in source.UserTask.TransferData["Numbers"].split(","))
    task.Properties["Sum"].Value = total
    task.TransferData["Sum"] = total
